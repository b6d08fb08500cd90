/*
 * Xcode source tree kinds for project paths, from ABSOLUTE at 0 to SOURCE_ROOT at 5.
 */
using UnityEngine;

namespace UnityEditor.XCodeEditor.AdsLib
{
    public enum TreeEnum
    {
        ABSOLUTE,
        GROUP,
        BUILT_PRODUCTS_DIR,
        DEVELOPER_DIR,
        SDKROOT,
        SOURCE_ROOT
    }
}
