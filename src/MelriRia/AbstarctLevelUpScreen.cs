using UnityEngine;
using System;


namespace MelriRia
{
    /// <summary>
    /// Base for level-up screens; subclasses receive the level, bonus and close callback through
    /// Construct.
    /// </summary>
    public abstract class AbstarctLevelUpScreen : MonoBehaviour
    {
        public OnClose onCloseCallback;

        public delegate void OnClose();

        protected Screen screen;
        protected int newLevel;
        protected long bonusAmount;

        public abstract void Construct(int newLevel, long bonusAmount, OnClose onClose);

        /// <summary>
        /// Either instantiates the prefab or reuses an object named "LevelUpScreen" already in the
        /// scene; that object must carry a subclass of this component.
        /// </summary>
        public static void Create(bool usingSceneForScreen, int newLevel, long bonusAmount, String resourceRequestTag, OnClose onCloseCallback)
        {
            GameObject p1_go;
            if (!usingSceneForScreen)
            {
                GameObject pl_prefab = ResourceManager.sharedManager.LoadPrefab("LevelUpScreen", resourceRequestTag);
                p1_go = UnityEngine.Object.Instantiate(pl_prefab) as GameObject;
            }
            else
            {
                p1_go = GameObject.Find("LevelUpScreen");
            }
            AbstarctLevelUpScreen screen = p1_go.GetComponent<AbstarctLevelUpScreen>();
            screen.Construct(newLevel, bonusAmount, onCloseCallback);
        }
    }
}
