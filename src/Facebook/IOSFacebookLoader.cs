/*
 * Supplies the iOS Facebook component as the platform implementation for the loader.
 */
using UnityEngine;

namespace Facebook
{
    public class IOSFacebookLoader : FB.CompiledFacebookLoader {

        protected override IFacebook fb {
            get { return FBComponentFactory.GetComponent<IOSFacebook>(); }
        }
    }
}
