/*
 * Loads six particle prefabs into the shared object pool once a loader is supplied, then spawns
 * pooled effects on request. Each effect is taken from the pool, parented, placed and started.
 * Some are returned to the pool by a tween's completion callback or by a timer after the system's
 * main duration. Others are handed a ParticleCtrller or returned to the caller, and this class
 * does not recycle those. InitEffectControl must run before the names it registers are allocated;
 * GameplayMgr.InitGamePool calls it with the game's shared loader.
 */
using System;
using DG.Tweening;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class EffectControl : TMonoSingleton<EffectControl>
    {
        /// <summary>
        /// Parent for effects placed by PlayParticleSystem and PlayWaterEffect. It is assigned in
        /// the inspector; left null, SetParent moves those effects to the scene root.
        /// </summary>
        [SerializeField] private Transform m_EffectRoot;
        /// <summary>
        /// Assigned only by InitEffectControl. Init dereferences it, so Init can run only after the
        /// loader is stored.
        /// </summary>
        private ResLoader m_ResLoader;

        public EffectControl()
        {
        }

        public void InitEffectControl(ResLoader loader)
        {
            Log.i("InitEffectControl.");
            m_ResLoader = loader;
            Init();
        }

        /// <summary>
        /// Each prefab is loaded synchronously and registered under the same key string that
        /// Allocate later uses, with identical pool sizes for all six. A failed "as GameObject"
        /// cast passes null on to AddPool.
        /// </summary>
        private void Init()
        {
            GameObject obj = null;
            obj = m_ResLoader.LoadSync("OncePenMoney3") as GameObject;
            GameObjectPoolMgr.S.AddPool("OncePenMoney3", obj, 20, 5);
            obj = m_ResLoader.LoadSync("OncePenMoney9") as GameObject;
            GameObjectPoolMgr.S.AddPool("OncePenMoney9", obj, 20, 5);
            obj = m_ResLoader.LoadSync("OncePenMoney15") as GameObject;
            GameObjectPoolMgr.S.AddPool("OncePenMoney15", obj, 20, 5);
            obj = m_ResLoader.LoadSync("DiamondBrokenEffect1") as GameObject;
            GameObjectPoolMgr.S.AddPool("DiamondBrokenEffect1", obj, 20, 5);
            obj = m_ResLoader.LoadSync("DiamondBrokenEffect2") as GameObject;
            GameObjectPoolMgr.S.AddPool("DiamondBrokenEffect2", obj, 20, 5);
            obj = m_ResLoader.LoadSync("DiamondBrokenEffect3") as GameObject;
            GameObjectPoolMgr.S.AddPool("DiamondBrokenEffect3", obj, 20, 5);
        }

        /// <summary>
        /// The ParticleSystem must sit on the root object itself: GetComponent would return null
        /// and Clear would throw. Clearing first stops a recycled instance from showing particles
        /// left over from its previous use before it restarts at the new position.
        /// </summary>
        protected void PlayParticleSystem(GameObject p, Vector3 position)
        {
            ParticleSystem component = p.GetComponent<ParticleSystem>();
            component.Clear();
            component.transform.SetParent(m_EffectRoot);
            component.transform.position = position;
            component.Play();
        }

        /// <summary>
        /// Returns -1 when emission is on and the system loops, and 0 when emission is off.
        /// Otherwise it returns start delay plus start lifetime, or, when rate over distance is
        /// positive, start delay plus the larger of duration and lifetime. Example: delay 0.2,
        /// lifetime 1.5 and duration 2 give 1.7, or 2.2 with a positive distance rate. Because num
        /// starts at 0, a negative sum yields 0.
        /// </summary>
        private float ParticleSystemLength(ParticleSystem ps)
        {
            float num = 0f;
            if (ps.emission.enabled)
            {
                if (ps.main.loop)
                {
                    return -1f;
                }

                float num2 = 0f;
                if (ps.emission.rateOverDistanceMultiplier <= 0f)
                {
                    num2 = ps.main.startDelayMultiplier + ps.main.startLifetimeMultiplier;
                }
                else
                {
                    num2 = ps.main.startDelayMultiplier + Mathf.Max(ps.main.duration, ps.main.startLifetimeMultiplier);
                }

                if (num2 > num)
                {
                    num = num2;
                }
            }

            return num;
        }

        public void SwitchQuality()
        {
        }

        public void SetQuality(bool quality)
        {
        }

        /// <summary>
        /// Plays one pooled burst, then two sprite ripples that each fade in and then out while
        /// growing from zero to 1.1 scale over twice the duration. Each ripple is recycled when its
        /// scale tween ends. With the default 0.5, the second ripple starts at 0.35 s, is fully
        /// opaque at 0.85 s, and has faded out and been recycled at 1.35 s. Fade in plus fade out
        /// equals the scale time, so both tweens end together.
        /// </summary>
        public void PlayWaterEffect(Vector3 pos, float duration = 0.5f)
        {
            GameObject gameObject = GameObjectPoolMgr.S.Allocate("WaterBub");
            PlayParticleSystem(gameObject, pos);
            for (int i = 0; i < 2; i++)
            {
                GameObject effect = GameObjectPoolMgr.S.Allocate("WaterEffect");
                effect.transform.SetParent(m_EffectRoot);
                effect.transform.position = pos;
                effect.transform.localEulerAngles = new Vector3(0f, 0f, RandomHelper.Range(0, 360));
                effect.transform.localScale = Vector3.zero;
                // Killing tweens left on a recycled instance stops an old OnComplete from
                // recycling it midway through this new animation.
                effect.transform.DOKill();
                SpriteRenderer spr = effect.GetComponent<SpriteRenderer>();
                spr.DOKill();
                // Only alpha is reset, so the prefab's tint is kept for the fade-in.
                spr.color = new Color(spr.color.r, spr.color.g, spr.color.b, 0f);
                spr.DOFade(1f, duration).OnComplete(delegate
                {
                    spr.DOFade(0f, duration);
                }).SetDelay(0.35f * (float)i);
                effect.transform.DOScale(Vector3.one * 1.1f, duration * 2f).OnComplete(delegate
                {
                    GameObjectPoolMgr.S.Recycle(effect);
                }).SetDelay(0.35f * (float)i);
            }
        }

        /// <summary>
        /// When the pool yields nothing, the callback still runs at once, so the caller's flow
        /// continues without the visual. Otherwise the effect is parented beside trs and placed at
        /// the UI point matching screen position src. It waits 1 s, then over duration shrinks to
        /// half scale and moves to des, which is local to trs.parent. At the end it calls the
        /// callback before recycling, about 1.6 s in total by default.
        /// </summary>
        public void PlayGetDiamondEffect(Transform trs, Vector3 src, Vector3 des, Action callback = null,
            float duration = 0.6f)
        {
            GameObject effect = GameObjectPoolMgr.S.Allocate("Eff_DiamondGet");
            if (effect == null)
            {
                if (callback != null)
                {
                    callback();
                }
            }
            else
            {
                ParticleCtrller ps = effect.AddMissingComponent<ParticleCtrller>();

                ps.SetMaxTimeUseless();
                effect.transform.SetParent(trs.parent);
                GameExtensions.ScreenPosition2UIPosition(TMonoSingleton<GameCamMgr>.S.gameplayCamera,
                    TMonoSingleton<UIMgr>.S.uiRoot.uiCamera, src, effect.transform);
                effect.transform.localScale = Vector3.one;
                effect.transform.DOScale(Vector3.one * 0.5f, duration).SetDelay(1f);
                effect.transform.DOLocalMove(des, duration).SetDelay(1f).OnComplete(delegate
                {
                    if (callback != null)
                    {
                        callback();
                    }

                    GameObjectPoolMgr.S.Recycle(effect);
                });
            }
        }

        /// <summary>
        /// Unlike the small version, src is applied directly as a world position with no camera
        /// conversion, the wait is 0.5 s, and no ParticleCtrller is attached. The default total is
        /// 1.1 s.
        /// </summary>
        public void PlayGetDiamondBigEffect(Transform trs, Vector3 src, Vector3 des, Action callback = null,
            float duration = 0.6f)
        {
            GameObject effect = GameObjectPoolMgr.S.Allocate("Eff_DiamondBigGet");
            if (effect == null)
            {
                if (callback != null)
                {
                    callback();
                }
            }
            else
            {
                effect.transform.SetParent(trs.parent);
                effect.transform.position = src;
                effect.transform.localScale = Vector3.one;
                effect.transform.DOScale(Vector3.one * 0.5f, duration).SetDelay(0.5f);
                effect.transform.DOLocalMove(des, duration).SetDelay(0.5f).OnComplete(delegate
                {
                    if (callback != null)
                    {
                        callback();
                    }

                    GameObjectPoolMgr.S.Recycle(effect);
                });
            }
        }

        /// <summary>
        /// The scale is twice lvlScale, so level 3 gives 6 and level 0 collapses the effect to
        /// nothing. Nothing here recycles it.
        /// </summary>
        public void PlayBoatUpEffect(Transform parent, int lvlScale = 1)
        {
            GameObject effect2 = GameObjectPoolMgr.S.Allocate("PS_Stars");
            effect2.transform.SetParent(parent);
            effect2.transform.localPosition = Vector3.zero;
            effect2.transform.localScale = Vector3.one * 2f * (float)lvlScale;
            effect2.AddMissingComponent<ParticleCtrller>();
        }

        /// <summary>
        /// The controller is returned so the caller manages this effect's lifetime. The scale
        /// equals lvlScale.
        /// </summary>
        public ParticleCtrller PlayBoatMoveEffect(Transform parent, int lvlScale = 1)
        {
            GameObject effect = GameObjectPoolMgr.S.Allocate("PS_Moving");
            effect.transform.SetParent(parent);
            effect.transform.localPosition = Vector3.zero;
            effect.transform.localScale = Vector3.one * (float)lvlScale;

            return effect.AddMissingComponent<ParticleCtrller>();
        }

        /// <summary>
        /// The offset is local to parent, so the splash follows the parent's rotation and scale.
        /// </summary>
        public void PlayBigFishEffect(Transform parent, Vector3 offset, int lvlScale = 1)
        {
            GameObject effect = GameObjectPoolMgr.S.Allocate("PS_BossSplash");
            effect.transform.SetParent(parent);
            effect.transform.localPosition = offset;
            effect.transform.localScale = Vector3.one * (float)lvlScale;
            effect.AddMissingComponent<ParticleCtrller>();
        }

        /// <summary>
        /// The position argument is written as a world position after any reparenting. When
        /// trsParent is null, the parent is left as it was. The recycle delay is the system's main
        /// duration only, so particles still alive after it are removed along with the object.
        /// </summary>
        public void PlaySingleEff(string effName, Vector3 localpos, Transform trsParent = null)
        {
            GameObject obj = GameObjectPoolMgr.S.Allocate(effName);
            if (trsParent != null)
            {
                obj.transform.SetParent(trsParent);
            }

            obj.transform.localScale = Vector3.one * 15f;
            obj.transform.position = localpos;
            ParticleSystem component = obj.GetComponent<ParticleSystem>();
            float duration = component.main.duration;
            component.Play();
            Timer.S.Post2Scale(delegate
            {
                GameObjectPoolMgr.S.Recycle(obj);
            }, duration);
        }

        /// <summary>
        /// Follows the same steps as PlaySingleEff: fixed scale of 15, world placement, and
        /// recycling after the main duration.
        /// </summary>
        public void PlayDiamondEff(string effName, Vector3 localpos, Transform trsParent = null)
        {
            GameObject obj = GameObjectPoolMgr.S.Allocate(effName);
            if (trsParent != null)
            {
                obj.transform.SetParent(trsParent);
            }

            obj.transform.localScale = Vector3.one * 15f;
            obj.transform.position = localpos;
            ParticleSystem component = obj.GetComponent<ParticleSystem>();
            float duration = component.main.duration;
            component.Play();
            Timer.S.Post2Scale(delegate
            {
                GameObjectPoolMgr.S.Recycle(obj);
            }, duration);
        }

        /// <summary>
        /// Position and scale are left untouched and nothing here recycles the object, so the
        /// caller must place it and return it to the pool.
        /// </summary>
        public ParticleSystem GetPlayEff(string effName, Transform trsParent = null)
        {
            GameObject gameObject = GameObjectPoolMgr.S.Allocate(effName);
            if (trsParent != null)
            {
                gameObject.transform.SetParent(trsParent);
            }

            ParticleSystem component = gameObject.GetComponent<ParticleSystem>();
            component.Play();
            return component;
        }

        public void ChangeWaterColor(int id, float duration = 0f)
        {
        }

        public void ChangeWaterColor(Color color, float duration = 0f)
        {
        }

        public void ShowWaterNoise(bool state, float duration = 1f)
        {
        }

        private void ShowLevelUpEft(int key, params object[] param)
        {
        }
    }
}
