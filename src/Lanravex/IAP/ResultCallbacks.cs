using Lanravex.Data.Events;

namespace Lanravex.IAP {
    /// <summary>
    /// What to run when a purchase ends.
    /// </summary>
    public class ResultCallbacks {
        internal readonly Callback success;

        private ResultCallbacks(Callback success) {
            this.success = success;
        }

        public static ResultCallbacks SuccessOnly(Callback success) => new ResultCallbacks(success);
    }
}
