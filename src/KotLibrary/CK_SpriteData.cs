using UnityEngine;

namespace KotLibrary
{
    /// <summary>
    /// The sound button's renderer and its sprites for sound on and off, filled by the scene.
    /// </summary>
    [System.Serializable]
    public class CK_SpriteData
    {
        public SpriteRenderer msr_Button;
        public Sprite ms_On;
        public Sprite ms_Off;
    }
}
