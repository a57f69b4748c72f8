/*
 * Opens the level-up screen for a new level and bonus amount. Create either instantiates the
 * LevelUpScreen prefab through the resource manager with the request tag, or finds an object of
 * that name already in the scene. In both cases it then passes the values and the close callback
 * to the concrete subclass's Construct.
 */
using UnityEngine;
using System;


namespace MelriRia
{
    public abstract class AbstarctLevelUpScreen : MonoBehaviour
    {
        public OnClose onCloseCallback;

        public delegate void OnClose();

        protected Screen screen;
        protected int newLevel;
        protected long bonusAmount;

        public abstract void Construct(int newLevel, long bonusAmount, OnClose onClose);

        public static void Create(bool usingSceneForScreen, int newLevel, long bonusAmount, String resourceRequestTag, OnClose onCloseCallback)
        {
            GameObject screenObject;
            if (!usingSceneForScreen)
            {
                GameObject prefab = ResourceManager.sharedManager.LoadPrefab("LevelUpScreen", resourceRequestTag);
                screenObject = UnityEngine.Object.Instantiate(prefab) as GameObject;
            }
            else
            {
                screenObject = GameObject.Find("LevelUpScreen");
            }
            // The object must carry a subclass of this component, and Construct is the only setup
            // step Create performs.
            AbstarctLevelUpScreen screen = screenObject.GetComponent<AbstarctLevelUpScreen>();
            screen.Construct(newLevel, bonusAmount, onCloseCallback);
        }
    }
}
