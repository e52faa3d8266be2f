/*
 * Loads the head icons from HeadIcons.json into a list sorted by name, then copies each key into
 * its icon's Name so every entry knows its own name.
 */
using System.Collections.Generic;
using Common;

namespace Models
{
    public class HeadIconLibrary : Singleton<HeadIconLibrary>
    {
        public SortedList<string, HeadIcon> HeadIcons { get; private set; }

        public void Start()
        {
            HeadIcons = Singleton<ConfigManager>.Instance.Get<SortedList<string, HeadIcon>>("HeadIcons.json");
            foreach (var pair in HeadIcons)
            {
                pair.Value.Name = pair.Key;
            }
        }

        public void Stop()
        {
        }

        public HeadIcon GetHeadIconByName(string name)
        {
            if (HeadIcons.TryGetValue(name, out var headIcon))
                return headIcon;

            return null;
        }

        /// <summary>
        /// Picks an index in [0, Count) over the sorted values, so each icon has the same chance.
        /// </summary>
        public HeadIcon RandHeadIcon()
        {
            return HeadIcons.Values[SafeRandom.Instance.Next(0, HeadIcons.Count)];
        }
    }
}
