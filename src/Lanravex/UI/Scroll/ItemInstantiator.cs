/*
 * Base for components that create the scroll item for a given index.
 */
using UnityEngine;

namespace Lanravex.UI.Scroll {

    public abstract class ItemInstantiator : MonoBehaviour {

        public GameObject parent;
        
        public abstract GameObject Instantiate(int index);
        
    }

}
