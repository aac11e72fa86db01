/*
 * Escapes '@', '%' and '_' in a name filter by putting '@' in front of each of them, '@' included.
 */
using System.Collections.Generic;

namespace BeldaTia.Dal.QueryBuilder
{
    internal class EscapeCharacterBehavior
    {
        private Dictionary<char, int> specialCharactersDictionary;

        public EscapeCharacterBehavior()
        {
            specialCharactersDictionary = new Dictionary<char, int>();
            specialCharactersDictionary.Add('@', 0);
            specialCharactersDictionary.Add('%', 0);
            specialCharactersDictionary.Add('_', 0);
        }

        public string EscapeSpecialCharacters(string target)
        {
            string newTarget = target;

            List<int> positions = new List<int>();

            for(int i = 0; i < target.Length; i++)
            {
                if(specialCharactersDictionary.ContainsKey(target[i]))
                {
                    positions.Add(i);
                }
            }

            if(positions.Count > 0)
            {
                for(int i = positions.Count -1; i >= 0; i--)
                {
                    newTarget = newTarget.Insert(positions[i], "@");
                }
            }

            return newTarget;
        }
    }
}
