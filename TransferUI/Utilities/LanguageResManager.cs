using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace TransferUI.Utilities
{
    /// <summary>
    /// The localized texts: the culture's base set with the product's texts laid over it. The texts
    /// are read from Resources/Language/&lt;culture&gt;.xml and
    /// Resources/Language/&lt;product&gt;/&lt;culture&gt;.xml beside the program, one
    /// &lt;String Key="..."&gt;text&lt;/String&gt; per key.
    /// </summary>
    public static class LanguageResManager
    {
        private static readonly object _locker = new object();

        private static Dictionary<string, string> _texts = new Dictionary<string, string>();

        private static string _culture;

        /// <summary>
        /// The culture whose texts are loaded.
        /// </summary>
        public static string Culture
        {
            get { return _culture; }
        }

        /// <summary>
        /// Loads the base texts of a culture.
        /// </summary>
        public static void UpdateCulture(string culture)
        {
            Dictionary<string, string> texts = new Dictionary<string, string>();
            ReadTexts(Path.Combine(LanguageFolder(), culture + ".xml"), texts);
            lock (_locker)
            {
                _culture = culture;
                _texts = texts;
            }
        }

        /// <summary>
        /// Lays the product's own texts over the base set, when the product has a file of its
        /// own.
        /// </summary>
        public static void LoadProductLangResource(string productName)
        {
            string file = Path.Combine(LanguageFolder(), productName, _culture + ".xml");
            if (File.Exists(file))
            {
                lock (_locker)
                {
                    Dictionary<string, string> texts = new Dictionary<string, string>(_texts);
                    ReadTexts(file, texts);
                    _texts = texts;
                }
            }
        }

        /// <summary>
        /// The text of a key; never null. A key without a text gives the key itself.
        /// </summary>
        public static string GetResourceValue(string key)
        {
            if (key == null)
            {
                return "";
            }
            string text;
            if (_texts.TryGetValue(key, out text))
            {
                return text;
            }
            return key;
        }

        private static string LanguageFolder()
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "Language");
        }

        private static void ReadTexts(string file, Dictionary<string, string> texts)
        {
            XDocument document = XDocument.Load(file);
            foreach (XElement element in document.Root.Elements("String"))
            {
                XAttribute key = element.Attribute("Key");
                if (key != null)
                {
                    texts[key.Value] = element.Value;
                }
            }
        }
    }
}
