/*
 * Links a water tile to the PlanarReflection and WaterBase that render it, and passes each render
 * of this tile, with the current camera, on to both. Start fills any unset reference from the
 * parent if there is one, otherwise from this object; ExecuteInEditMode makes this run in the
 * editor too.
 */
using UnityEngine;

namespace UnityStandardAssets.Water {
    [ExecuteInEditMode]
    public class WaterTile : MonoBehaviour {
        public PlanarReflection reflection;
        public WaterBase waterBase;

        public void  Start ()
        {
            AcquireComponents();
        }

        void AcquireComponents ()
        {
            if (!reflection)
            {
                if (transform.parent)
                {
                    reflection = transform.parent.GetComponent<PlanarReflection>();
                }
                else
                {
                    reflection = transform.GetComponent<PlanarReflection>();
                }
            }
            if (!waterBase)
            {
                if (transform.parent)
                {
                    waterBase = transform.parent.GetComponent<WaterBase>();
                }
                else
                {
                    waterBase = transform.GetComponent<WaterBase>();
                }
            }

        }

        /// <summary>
        /// Runs for each camera about to render this object; a reference still null after lookup is
        /// skipped.
        /// </summary>
        public void OnWillRenderObject (){
            if (reflection)
                reflection.WaterTileBeingRendered (transform, Camera.current);
            if (waterBase)
                waterBase.WaterTileBeingRendered (transform, Camera.current);
        }
    }
}
