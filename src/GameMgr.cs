using EZCameraShake;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// The application root and start object: it carries the modules, and its Start does what the
    /// start scene did (logo, start chain, then gameplay) and creates the scene objects nothing
    /// else creates.
    /// </summary>
    public class GameMgr : TMonoSingleton<GameMgr>
    {
        public T AddCom<T>() where T : AbstractModule
        {
            return gameObject.AddComponent<T>();
        }

        /// <summary>
        /// The logo shows while the start chain runs; the chain ends in InitGameplay, long before
        /// the logo's own timers move on to the sign-in screen.
        /// </summary>
        private void Start()
        {
            UIDataModule.RegisterStaticPanel();
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.LogoPanel);
            CreateSceneObjects();
            new StartProcessModule().StartProcess(() =>
            {
                TMonoSingleton<GameplayMgr>.S.InitGameplay();
            });
        }

        /// <summary>
        /// MyServer listens for token messages; GameCamMgr reads its camera and shaker from its
        /// children when it first initialises, so they exist before it is added.
        /// </summary>
        private void CreateSceneObjects()
        {
            new GameObject("MyServer").AddComponent<MyServer>();

            GameObject goCam = new GameObject("GameCamMgr");
            GameObject goCamera = new GameObject("GameplayCamera");
            goCamera.transform.SetParent(goCam.transform);
            goCamera.AddComponent<Camera>();
            goCamera.AddComponent<CameraShaker>();
            goCam.AddComponent<GameCamMgr>();
        }
    }
}
