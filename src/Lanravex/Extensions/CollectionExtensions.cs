using System.Collections.Generic;
using System.Linq;
using Lanravex.Data.Core;
using UnityEngine;

namespace Lanravex.Extensions {

    /// <summary>
    /// Helpers for lists and curves.
    /// </summary>
    public static class CollectionExtensions {

        /// <summary>
        /// A new list holding a copy of each element.
        /// </summary>
        public static List<T> Copy<T>(this List<T> list) where T : Duplicable<T> {
            return list.Select(it => it.Copy()).ToList();
        }

        /// <summary>
        /// True when the curve exists and has keys.
        /// </summary>
        public static bool IsNotEmpty(this AnimationCurve curve) {
            return curve != null && curve.length > 0;
        }

    }

}
