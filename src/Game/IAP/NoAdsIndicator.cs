/*
 * Each frame, passes whether ads have been removed to SetScaleVisibility on this object.
 */
using Lanravex.Extensions;
using Game.Persistence;
using UnityEngine;

namespace Game.IAP
{
    public class NoAdsIndicator : MonoBehaviour
    {
        public Progress progress;

        void Update()
        {
            this.SetScaleVisibility(progress.HaveAdsBeenRemoved());
        }
    }
}
