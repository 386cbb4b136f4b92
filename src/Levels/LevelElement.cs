using System.Collections.Generic;
using UnityEngine;

namespace ParkingGame.Levels
{
    /// <summary>
    /// An element placed in a level, whose values are saved with the level, keyed by name and kept
    /// with their types.
    /// </summary>
    public class LevelElement : MonoBehaviour
    {
        protected Dictionary<string, object> elementParameters = new Dictionary<string, object>();

        /// <summary>
        /// Called by the level when it is saved: hands it the element's parameters.
        /// </summary>
        public Dictionary<string, object> SaveParameters()
        {
            ElementParametersSaving();
            return new Dictionary<string, object>(elementParameters);
        }

        /// <summary>
        /// Called by the level when it is loaded, with the parameters it kept for this element.
        /// </summary>
        public void LoadParameters(Dictionary<string, object> parameters)
        {
            elementParameters = parameters;
            ElementParametersLoaded();
        }

        protected virtual void ElementParametersSaving()
        {
        }

        protected virtual void ElementParametersLoaded()
        {
        }
    }
}
