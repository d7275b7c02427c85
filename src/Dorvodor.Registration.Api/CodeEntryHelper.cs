using System.Collections.Generic;

namespace Dorvodor.Registration.Api
{
    public class CodeEntryHelper
    {
        readonly int[] _sectionLengths;
        readonly List<string> _codeSections;

        public List<string> CodeSections => _codeSections;
    }
}
