/*
 * Picks a map for a match from MapManager's enabled maps, keeping only those whose game mode and
 * room scheme match the request. The props option then decides how the result is found: "Have" and
 * "NotHave" return the first matching map of the wanted kind met while walking the maps, while
 * "Rand" collects every match and draws one at random. Null is returned when nothing qualifies.
 */
using Common;
using Models;
using System.Collections.Generic;

namespace AppCore
{
    public class MapSelector : Singleton<MapSelector>
    {
        public void Start()
        {

        }

        public void Stop()
        {

        }

        public Map Select(GameMode gameMode, string roomScheme, PropsModeOption propsModeOption)
        {
            var maps = new List<Map>();
            foreach (var map in MapManager.Instance.Maps.Values)
            {
                // Disabled maps and maps for another mode or scheme are skipped before the props
                // option is looked at.
                if (!map.Enabled || map.GameMode != gameMode || map.RoomScheme != roomScheme)
                {
                    continue;
                }
                // Any other option value skips every map, so the list stays empty and the method
                // returns null.
                switch (propsModeOption)
                {
                    case PropsModeOption.Have: // 开启道具模式，只选道具模式地图
                        {
                            if (!map.IsPropsMode)
                            {
                                continue;
                            }
                            else
                            {
                                return map;
                            }
                        }
                    case PropsModeOption.NotHave: // 关闭道具模式，只选普通地图
                        {
                            if (map.IsPropsMode)
                            {
                                continue;
                            }
                            else
                            {
                                return map;
                            }
                        }
                    case PropsModeOption.Rand: //随机道具模式，道具模式和普通模式都有
                        {
                            maps.Add(map);
                            break;
                        }
                    default:
                        {
                            continue;
                        }
                }
            }

            // Only the Rand case fills the list; for Have and NotHave, reaching this point means
            // no map of the wanted kind was found.
            if (maps.Count > 0)
            {
                var randomIndex = SafeRandom.Instance.Next(0, maps.Count);
                return maps[randomIndex];
            }
            return null;
        }
    }
}
