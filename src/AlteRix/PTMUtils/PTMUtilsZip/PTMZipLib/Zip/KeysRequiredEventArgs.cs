using System;

namespace AlteRix.PTMUtils.PTMUtilsZip.PTMZipLib.Zip
{
    /// <summary>
    /// Arguments used with KeysRequiredEvent
    /// </summary>
    public class KeysRequiredEventArgs : EventArgs
    {
        /// <summary>
        /// Intialise a new instance of KeysRequiredEventArgs.
        /// </summary>
        /// <param name="name">File name for which keys are required.</param>
        public KeysRequiredEventArgs(string name)
        {
            // With this constructor Key stays null until a handler sets it.
            fileName = name;
        }

        /// <summary>
        /// Initialise a new instance of KeysRequiredEventArgs.
        /// </summary>
        /// <param name="name">The name of the file for which keys are required.</param>
        /// <param name="keyValue">The current key value.</param>
        public KeysRequiredEventArgs(string name, byte[] keyValue)
        {
            fileName = name;
            key = keyValue;
        }

        /// <summary>
        /// Gets the name of the file for which keys are required.
        /// </summary>
        public string FileName
        {
            get { return fileName; }
        }

        /// <summary>
        /// Gets or sets the key value
        /// </summary>
        public byte[] Key
        {
            // Handlers set Key to supply the keys; the setter stores the array reference as given,
            // without copying.
            get { return key; }
            set { key = value; }
        }

        #region Instance Fields
        string fileName;
        byte[] key;
        #endregion
    }
}
