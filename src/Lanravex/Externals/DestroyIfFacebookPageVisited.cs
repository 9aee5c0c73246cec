/*
 * Keeps the object only while progress says the Facebook page hasn't been visited.
 */
using Lanravex.Animation;
using Lanravex.Progress;

namespace Lanravex.Externals
{
    public class DestroyIfFacebookPageVisited : DestroyConditionally
    {
        public AbstractProgress progress;

        protected override bool ShouldBeDisplayed() => !progress.HasVisitedFacebookPage();
    }
}
