/*
 * Plays Spine animations on the SkeletonGraphic of the same GameObject. It either replaces what
 * runs on track 0 or queues a new animation after it, and it can call a callback when that
 * specific entry completes.
 */
using System;
using UnityEngine;
using Spine.Unity;
using Spine;

namespace SydaTia.Game
{
    public class PlaySkeletonAnim : MonoBehaviour
    {

        /// <summary>
        /// The SpineAnimation attribute lets the inspector pick a name from the animations in the
        /// skeletonDataAsset field.
        /// </summary>
        [SpineAnimation(dataField: "skeletonDataAsset")]
        public string Animation1Name;

        [SpineAnimation(dataField: "skeletonDataAsset")]
        public string Animation2Name;

        SkeletonGraphic skeletonGraphic;
        protected Spine.AnimationState state;

        /// <summary>
        /// A subclass that overrides this must call base.Awake, or state stays null and PlayAnim
        /// and AddAnim fail.
        /// </summary>
        public virtual void Awake()
        {
            skeletonGraphic = GetComponent<SkeletonGraphic>();
            state = skeletonGraphic.AnimationState;

            Debug.LogError("Animation1Name  = " + Animation1Name);
        }

        public void PlayAnim(string anim, bool loop = true, Action onEnd = null)
        {
            TrackEntry playAnimTrackEntry = state.SetAnimation(0, anim, loop);
            playAnimTrackEntry.Complete +=
                delegate (Spine.TrackEntry entry)
                {
                    // Comparing the entry to the captured one ties the callback to this entry
                    // only. When loop is true, Spine raises Complete at the end of each cycle, so
                    // onEnd runs on every loop.
                    if (entry == playAnimTrackEntry)
                    {
                        if (onEnd != null)
                        {
                            onEnd.Invoke();
                        }
                    }
                };
        }

        public void AddAnim(string anim, bool loop, float delay, Action onEnd)
        {
            TrackEntry playAnimTrackEntry = state.AddAnimation(0, anim, loop, delay);
            playAnimTrackEntry.Complete +=
                delegate (Spine.TrackEntry entry)
                {
                    if (entry == playAnimTrackEntry)
                    {
                        if (onEnd != null)
                        {
                            onEnd.Invoke();
                        }
                    }
                };
        }
    }
}
