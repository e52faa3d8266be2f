/*
 * Caches SpriteAtlas assets by resource path and returns sprites from them. The static constructor
 * creates the cache, GetSpriteAtlas loads an atlas through ResourcePool on its first request, and
 * both sprite methods go through GetSpriteAtlas with identical behaviour.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;

public static class SpriteAtlasHelper
{
    static Dictionary<string, SpriteAtlas> spriteAtlases;

    public const string CommonUI = "SpriteAtlas/UI";
    public const string HeroHeadIcon = "SpriteAtlas/HeroIcon";
    public const string PlayerHeadIcon = "SpriteAtlas/PlayerHeadIcon";
    public const string SkillIcon = "SpriteAtlas/SkillIcon";
    public const string EquipIcon = "SpriteAtlas/EquipIcon";
    public const string GoodsIcon = "SpriteAtlas/GoodsIcon";

    public const string DivisionIcons = "SpriteAtlas/Division";

    static SpriteAtlasHelper()
    {
        spriteAtlases = new Dictionary<string, SpriteAtlas>();
    }
    public static Sprite GetSprite(string atlasName, string spriteName)
    {
        SpriteAtlas atlas = GetSpriteAtlas(atlasName);
        return atlas.GetSprite(spriteName);
    }

    public static Sprite LoadSpriteFromAtlas(string atlasName, string spriteName)
    {
        SpriteAtlas atlas = GetSpriteAtlas(atlasName);
        return atlas.GetSprite(spriteName);
    }

    public static SpriteAtlas GetSpriteAtlas(string atlasName)
    {
        SpriteAtlas SA = null;
        // Whatever LoadResource returns is stored under the name, so each name is loaded at most
        // once and later calls reuse the cached entry.
        if (!spriteAtlases.TryGetValue(atlasName, out SA))
        {
            SA = ResourcePool.GetResourcePool().LoadResource<SpriteAtlas>(atlasName);
            spriteAtlases.Add(atlasName, SA);
        }
        return SA;
    }
}
