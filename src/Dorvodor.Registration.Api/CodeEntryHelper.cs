using System;
using System.Collections.Generic;

namespace Dorvodor.Registration.Api
{
    public class CodeEntryHelper
    {
        readonly int[] _sectionLengths;
        readonly List<string> _codeSections;

        /// <summary>
        /// Cuts a product key or activation code into sections of the given lengths, dashes and spaces dropped.
        /// A code shorter than its sections fills only the sections it reaches.
        /// </summary>
        public CodeEntryHelper(int[] sectionLengths, string code)
        {
            // A null array throws at the foreach below. Sections are cut in array order.
            _sectionLengths = sectionLengths;
            _codeSections = new List<string>();
            // A null code becomes empty and gives no sections. Example: lengths {4,4,4} and
            // "AB12-CD34-E" give "AB12", "CD34", "E".
            var plain = (code ?? string.Empty).Replace("-", string.Empty).Replace(" ", string.Empty);
            var start = 0;
            foreach (var length in _sectionLengths)
            {
                // Sections past the end of the code are left out rather than added as empty
                // strings.
                if (start >= plain.Length) break;
                _codeSections.Add(plain.Substring(start, Math.Min(length, plain.Length - start)));
                start += length;
            }
        }

        public List<string> CodeSections => _codeSections;
    }
}
