namespace EncryptEasy.Common
{
    /// <summary>
    /// What a run or a progress step does. The *_2 members mark the second step of an item
    /// (compressing, decompressing, moving to the archive).
    /// </summary>
    public enum CommandLineActions
    {
        None,
        Encrypt,
        Decrypt,
        Auto,
        Encrypt_2,
        Decrypt_2,
        Move_2,
        EncryptDialog,
        DecryptDialog,
        Show,
        Delete_Directory,
    }
}
