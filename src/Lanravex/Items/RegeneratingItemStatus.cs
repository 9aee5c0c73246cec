using System;
using Lanravex.Data.Core;

namespace Lanravex.Items {

    /// <summary>
    /// Saved state of a RegeneratingItem: charges left and, while not full, the UTC ticks from
    /// which the next charge is counted.
    /// </summary>
    [Serializable]
    public class RegeneratingItemStatus : Duplicable<RegeneratingItemStatus> {

        public int remaining;
        public long chargingSince;

        public RegeneratingItemStatus(int remaining, long chargingSince) {
            this.remaining = remaining;
            this.chargingSince = chargingSince;
        }

        public RegeneratingItemStatus Copy() {
            return new RegeneratingItemStatus(remaining, chargingSince);
        }

    }

}
