namespace Lanravex.Data.Events {

    /// <summary>
    /// Wraps a callback so that it runs at most once, however often the wrapper is called.
    /// </summary>
    public static class CallbackOnce {

        public static Callback of(Callback callback) {
            bool called = false;
            return () => {
                if (!called) {
                    called = true;
                    callback();
                }
            };
        }

    }

}
