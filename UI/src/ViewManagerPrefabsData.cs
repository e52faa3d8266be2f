/*
 * Serializable settings records for a view manager: one entry per view prefab, plus canvas
 * reference resolutions for the vertical and horizontal orientations.
 */
using UnityEngine;
using Beebyte.Obfuscator;

[System.Serializable]
[Skip]
public class ViewManagerPrefabsData
{
    [SerializeField]
    public string EditorInfo = null;

    [SerializeField]
    public string Name = null;

    [SerializeField]
    public bool IsCached = false;

    [SerializeField]
    public int Order = 0;

    [SerializeField]
    public string Vertical = null;

    [SerializeField]
    public string Horizontal = null;
}

/// <summary>
/// Holds a separate reference-resolution record for each orientation.
/// </summary>
[System.Serializable]
[Skip]
public class ViewManagerCanvasData
{
    [SerializeField]
    public ViewManagerReferenceResolutionData Vertical = null;

    [SerializeField]
    public ViewManagerReferenceResolutionData Horizontal = null;
}

[System.Serializable]
[Skip]
public class ViewManagerReferenceResolutionData
{
    [SerializeField]
    public int[] ReferenceResolution = null;
}
