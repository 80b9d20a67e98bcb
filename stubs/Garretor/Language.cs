// Part of the stand-in for the company library's Garretor.Internationalization: the texts of one
// language file, each under the path of its nested elements.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Garretor.Internationalization
{
    public class Language
    {
        private readonly XElement _root;

        public Language(string path)
        {
            _root = XDocument.Load(path).Root;
        }

        /// <summary>
        /// The text under the given path; throws when the path is missing from the file.
        /// </summary>
        public string Get(params string[] path)
        {
            return path.Aggregate(_root, (element, name) => element.Element(name) ?? throw new KeyNotFoundException(string.Join("/", path))).Value;
        }
    }
}
