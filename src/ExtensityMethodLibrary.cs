using UnityEngine;
using System.Collections.Generic;

namespace ExtensityMethodLibrary
{
    public static class ExtensityMethods
    {
        /// <summary>
        /// Destroy while playing, DestroyImmediate in the editor.
        /// </summary>
        public static void DestroyObject(this GameObject target)
        {
            if (Application.isPlaying)
            {
                Object.Destroy(target);
            }
            else
            {
                Object.DestroyImmediate(target);
            }
        }

        /// <summary>
        /// Drops the items that are null or destroyed.
        /// </summary>
        public static void ClearNullItem<T>(this List<T> list) where T : Object
        {
            list.RemoveAll(item => item == null);
        }
    }
}
