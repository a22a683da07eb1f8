/*
 * Holds the main window's options as one serializable object: password display, self-extracting
 * output, all-in-one, options panel, password saving, compression, deleting the source after each
 * operation, algorithm, password and window position. Each option has a getter and a setter with
 * the same name. Clone returns an independent copy so that one copy can be edited while the other
 * is kept.
 */
using System;
using System.Drawing;
using KellermanSoftware.EncryptionLibrary;

namespace EncryptEasy.UI
{
    /// <summary>
    /// All fields are serialized, including the plain-text password.
    /// </summary>
    [Serializable]
    public sealed class MainFormState : ICloneable
    {
        private bool showPassword;
        private bool makeSfx;
        private bool allInOne;
        /// <summary>
        /// A new instance shows the options panel and deletes sources after both operations; the
        /// other flags start false.
        /// </summary>
        private bool showOptions = true;
        private bool savePassword;
        private bool useCompression;
        private bool deleteSourceE = true;
        private bool deleteSourceD = true;
        private EncryptionProvider algorithm = EncryptionProvider.AES;
        private string password = String.Empty;
        /// <summary>
        /// Starts as (0, 0) until a position is stored.
        /// </summary>
        private Point formPosition;

        public MainFormState()
        {
        }

        public bool ShowPassword()
        {
            return showPassword;
        }

        public void ShowPassword(bool showPassword)
        {
            this.showPassword = showPassword;
        }

        public bool MakeSfx()
        {
            return makeSfx;
        }

        public void MakeSfx(bool makeSfx)
        {
            this.makeSfx = makeSfx;
        }

        public bool AllInOne()
        {
            return allInOne;
        }

        public void AllInOne(bool allInOne)
        {
            this.allInOne = allInOne;
        }

        public bool ShowOptions()
        {
            return showOptions;
        }

        public void ShowOptions(bool showOptions)
        {
            this.showOptions = showOptions;
        }

        public bool SavePassword()
        {
            return savePassword;
        }

        public void SavePassword(bool savePassword)
        {
            this.savePassword = savePassword;
        }

        public bool UseCompression()
        {
            return useCompression;
        }

        public void UseCompression(bool useCompression)
        {
            this.useCompression = useCompression;
        }

        public bool DeleteSourceAfterEncrypt()
        {
            return deleteSourceE;
        }

        public void DeleteSourceAfterEncrypt(bool deleteSourceE)
        {
            this.deleteSourceE = deleteSourceE;
        }

        public bool DeleteSourceAfterDecrypt()
        {
            return deleteSourceD;
        }

        public void DeleteSourceAfterDecrypt(bool deleteSourceD)
        {
            this.deleteSourceD = deleteSourceD;
        }

        public EncryptionProvider Algorithm()
        {
            return algorithm;
        }

        public void Algorithm(EncryptionProvider algorithm)
        {
            this.algorithm = algorithm;
        }

        public string Password()
        {
            return password;
        }

        public void Password(string password)
        {
            this.password = password;
        }

        public Point FormPosition()
        {
            return formPosition;
        }

        public void FormPosition(Point formPosition)
        {
            this.formPosition = formPosition;
        }

        /// <summary>
        /// Copies every field by hand; strings are immutable and Point is a struct, so no mutable
        /// state is shared. A field added to the class must also be copied here, or clones get its
        /// initial value.
        /// </summary>
        public Object Clone()
        {
            MainFormState mainFormState = new MainFormState();

            mainFormState.algorithm = algorithm;
            mainFormState.allInOne = allInOne;
            mainFormState.deleteSourceD = deleteSourceD;
            mainFormState.deleteSourceE = deleteSourceE;
            mainFormState.formPosition = formPosition;
            mainFormState.makeSfx = makeSfx;
            mainFormState.password = password;
            mainFormState.savePassword = savePassword;
            mainFormState.showOptions = showOptions;
            mainFormState.showPassword = showPassword;
            mainFormState.useCompression = useCompression;

            return mainFormState;
        }
    }
}
