/*
 * Animates position by reading and writing the RectTransform's anchoredPosition when there is one,
 * and the local position when there is not. The RectTransform is found only in ReadCurrentValues,
 * so updates write to localPosition until that read has run.
 */
using Lanravex.Extensions;
using UnityEngine;

namespace Lanravex.Animation
{
    public class PositionAnimation : TransformAnimation
    {
        private RectTransform optionalRectTransform;

        protected override Vector3 ReadCurrentValues()
        {
            if (optionalRectTransform == null)
            {
                // While none is found, the lookup is repeated on every read.
                optionalRectTransform = GetComponent<RectTransform>();
            }
            return optionalRectTransform != null
                ? optionalRectTransform.anchoredPosition.FromV2()
                : transform.localPosition;
        }

        protected override void DoSpecificUpdate(Vector3 vector)
        {
            if (optionalRectTransform != null)
            {
                optionalRectTransform.anchoredPosition = vector;
            }
            else
            {
                transform.localPosition = vector;
            }
        }
    }
}
