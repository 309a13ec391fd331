/*
 * Asset type holding three serialized color arrays, for archive, effect and UI colors.
 */
using UnityEngine;

namespace Ixberex
{
    [System.Serializable]
    public class CustomColorConfig : ScriptableObject
    {
        [SerializeField]
        public Color[] ArchiveColor;
        [SerializeField]
        public Color[] EffectColor;
        [SerializeField]
        public Color[] UIColor;
    }
}
