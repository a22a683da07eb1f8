public enum OperationResult
{
    OK = 0,
    CanNotAccessFile = 1,
    CanNotAccessFileShred = 2,
    CanNotDeleteDirectory = 3,
    InvalidPassword = 4,
    UnknownError = 5,
    UnauthorizedFileAccess = 6,
}
