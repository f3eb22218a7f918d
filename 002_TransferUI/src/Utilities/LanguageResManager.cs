using System;

namespace TransferUI.Utilities
{
    /// <summary>
    /// The localized texts: the culture's base set with the product's texts laid over it.
    /// </summary>
    public static class LanguageResManager
    {
        /// <summary>
        /// The culture whose texts are loaded.
        /// </summary>
        public static string Culture
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Loads the base texts of a culture.
        /// </summary>
        public static void UpdateCulture(string culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Lays the product's own texts over the base set.
        /// </summary>
        public static void LoadProductLangResource(string productName)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The text of a key; never null.
        /// </summary>
        public static string GetResourceValue(string key)
        {
            throw new NotImplementedException();
        }
    }
}
