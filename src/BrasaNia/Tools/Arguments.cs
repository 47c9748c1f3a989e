/*
 * Parses command-line words into a case-insensitive name-to-value table. A flag starts with -, --
 * or /. Its value follows either inline after = or : or as the next bare word. A flag with no
 * value gets "true", and for a repeated name the first value stays.
 */
using System;
using System.Collections.Specialized;
using System.Text.RegularExpressions;

namespace BrasaNia.Tools
{
    public class Arguments
    {
        private StringDictionary Parameters;

        public Arguments(string[] Args)
        {
            Parameters = new StringDictionary();
            // Splitting "--port=80" gives "", "port", "80", and "-v" gives "", "v"; an empty first
            // part marks a flag word.
            var Spliter = new Regex(@"^-{1,2}|^/|=|:",
                                    RegexOptions.IgnoreCase | RegexOptions.Compiled);
            // This strips one optional quote from each end: "'abc'" becomes abc.
            var Remover = new Regex(@"^['""]?(.*?)['""]?$",
                                    RegexOptions.IgnoreCase | RegexOptions.Compiled);
            string Parameter = null;

            foreach (var Txt in Args)
            {
                var Parts = Spliter.Split(Txt, 3);
                // Only a word that starts with a flag prefix is split: any other is a bare word,
                // whatever = or : it holds.
                if (Parts[0].Length > 0)
                    Parts = new[] { Txt };
                switch (Parts.Length)
                {
                    // A bare word becomes the value of the pending flag; with no pending flag it
                    // is ignored.
                    case 1:
                        if (Parameter != null)
                        {
                            if (!Parameters.ContainsKey(Parameter))
                            {
                                Parts[0] = Remover.Replace(Parts[0], "$1");
                                Parameters.Add(Parameter, Parts[0]);
                            }
                            Parameter = null;
                        }
                        break;

                    // A new flag closes a pending flag that had no value, which then becomes
                    // "true".
                    case 2:
                        if (Parameter != null)
                        {
                            if (!Parameters.ContainsKey(Parameter))
                                Parameters.Add(Parameter, "true");
                        }
                        Parameter = Parts[1];
                        break;

                    case 3:
                        if (Parameter != null)
                        {
                            if (!Parameters.ContainsKey(Parameter))
                                Parameters.Add(Parameter, "true");
                        }

                        Parameter = Parts[1];

                        if (!Parameters.ContainsKey(Parameter))
                        {
                            Parts[2] = Remover.Replace(Parts[2], "$1");
                            Parameters.Add(Parameter, Parts[2]);
                        }

                        // An inline value completes the flag, so the next bare word is not taken
                        // as its value.
                        Parameter = null;
                        break;
                }
            }
            // A flag left pending at the end of the words becomes "true".
            if (Parameter != null)
            {
                if (!Parameters.ContainsKey(Parameter))
                    Parameters.Add(Parameter, "true");
            }
        }

        public string this[string Param]
        {
            // StringDictionary returns null for a name that was never given.
            get { return (Parameters[Param]); }
        }
    }
}
