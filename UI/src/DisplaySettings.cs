/*
 * Reports screen sizes through Unity's Screen API. GetCurrentScreenSize picks width or height by
 * index, and GetAllResolution reduces display modes to distinct width-height pairs. DEVMODE is a
 * sequential-layout struct for marshalling, and its ToString formats size, depth, refresh rate and
 * device name.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// Sizes come from the engine's Screen. DEVMODE mirrors the Win32 structure of the same name.
/// </summary>
public class DisplaySettings
{
    /// <summary>
    /// Index values for GetCurrentScreenSize. They are public static fields, not constants, so
    /// other code can reassign them.
    /// </summary>
    public static int SM_CXSCREEN = 0;
    public static int SM_CYSCREEN = 1;

    public static int GetCurrentScreenSize(int Index)
    {
        // Any index other than SM_CXSCREEN returns the height. For example, both 1 and 7 give the
        // height.
        return Index == SM_CXSCREEN ? Screen.currentResolution.width : Screen.currentResolution.height;
    }

    /// <summary>
    /// Every display mode of the screen as width x height, each size once.
    /// </summary>
    public static List<Vector2> GetAllResolution()
    {
        var result = new List<Vector2>();
        // Modes that differ only in refresh rate share a size. For example, 1920x1080 at 60 and
        // 144 Hz yield one entry, and first-seen order is kept.
        foreach (var mode in Screen.resolutions)
        {
            var size = new Vector2(mode.width, mode.height);
            if (!result.Contains(size))
            {
                result.Add(size);
            }
        }
        return result;
    }

    /// <summary>
    /// Sequential layout writes fields in declaration order, so field order and sizes must match
    /// the native structure. CharSet.Auto marshals the strings as wide characters on Windows.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    private struct DEVMODE
    {
        /// <summary>
        /// Flags for dmFields that mark which of bits per pixel, width, height and frequency are
        /// filled.
        /// </summary>
        public const int DM_BITSPERPEL = 0x40000;
        public const int DM_PELSWIDTH = 0x80000;
        public const int DM_PELSHEIGHT = 0x100000;
        public const int DM_DISPLAYFREQUENCY = 0x400000;
        private const int CCHDEVICENAME = 32;
        private const int CCHFORMNAME = 32;

        /// <summary>
        /// ByValTStr with SizeConst 32 reserves a fixed inline buffer of 32 characters, and longer
        /// names are truncated.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCHDEVICENAME)]
        public string dmDeviceName;
        public short dmSpecVersion;
        public short dmDriverVersion;
        public short dmSize;
        public short dmDriverExtra;
        public int dmFields;
        public int dmPositionX;
        public int dmPositionY;
        public DMDO dmDisplayOrientation;
        public int dmDisplayFixedOutput;
        public short dmColor;
        public short dmDuplex;
        public short dmYResolution;
        public short dmTTOption;
        public short dmCollate;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCHFORMNAME)]
        public string dmFormName;
        public short dmLogPixels;
        public int dmBitsPerPel;
        public int dmPelsWidth;
        public int dmPelsHeight;
        public int dmDisplayFlags;
        public int dmDisplayFrequency;
        public int dmICMMethod;
        public int dmICMIntent;
        public int dmMediaType;
        public int dmDitherType;
        public int dmReserved1;
        public int dmReserved2;
        public int dmPanningWidth;
        public int dmPanningHeight;

        public override string ToString()
        {
            // Right-aligns the width in 4 columns and left-aligns the height in 4. For example,
            // this gives "1920×1080 32Bits  60Hz  " followed by the device name.
            return string.Format("{0,4}×{1,-4} {2,2}Bits {3,3}Hz  {4}", dmPelsWidth, dmPelsHeight, dmBitsPerPel, dmDisplayFrequency, dmDeviceName);
        }

        /// <summary>
        /// Display rotation in quarter turns. Its int underlying type keeps the field four bytes
        /// wide.
        /// </summary>
        public enum DMDO
        {
            DEFAULT = 0,
            D90 = 1,
            D180 = 2,
            D270 = 3
        }
    }
}
