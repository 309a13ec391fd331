/*
 * Runs one winner ticker entry. After a random delay of up to 1.5 s from enabling, it shows a
 * random winning record and animates in. It holds for a second, animates out and returns itself to
 * the pool. The next ticker is created as the exit starts, so entries overlap and the chain keeps
 * going.
 */
using DG.Tweening;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class SingleTable : MonoBehaviour
    {
        [SerializeField]
        private GameObject m_ObjHeadBg;
        [SerializeField]
        private Text m_TxtShowWinInfo;
        [SerializeField]
        private Image m_ImgHead;
        private float m_moveTime = 2;

        private void OnEnable()
        {
            this.CallWithDelay(() =>
            {
                HandleWinTableShow();
            }, Random.Range(0, 1.5f));
        }

        private void OnDisable()
        {
            // Kills this object's tweens so a recycled or disabled entry stops moving.
            transform.DOKill();
        }

        public void SetPro(Transform trsParent)
        {
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }
            transform.SetParent(trsParent);
            // Start pose: squashed to 0.7 in y and 50 units below the slot, ready for the grow-in.
            transform.localScale = new Vector3(1, 0.7f, 1);
            transform.localEulerAngles = Vector3.zero;
            transform.localPosition = new Vector3(0, -50, 0);
        }

        private void HandleWinTableShow()
        {
            TDWinningTable tDWinningTable = TDWinningTableTable.GetRandomStrWin();
            if (tDWinningTable != null)
            {
                // The head background is shown again for a record, since an earlier empty pick may
                // have hidden it.
                if (!m_ObjHeadBg.activeSelf)
                {
                    m_ObjHeadBg.SetActive(true);
                }
                m_TxtShowWinInfo.text = tDWinningTable.win;
                // The head sprite is looked up as "name (N)", with N taken from the record's name
                // field; the head is hidden if no such sprite exists.
                m_ImgHead.sprite = GameExtensions.FindSprite(GameplayMgr.S.ResLoader, "UserSpritesData", string.Format("name ({0})", tDWinningTable.name));
                m_ImgHead.gameObject.SetActive(m_ImgHead.sprite != null);
            }
            else
            {
                m_TxtShowWinInfo.text = string.Empty;
                m_ObjHeadBg.SetActive(false);
            }
            // Grows to full height while moving up to 0 over m_moveTime (2 s).
            transform.DOScaleY(1, m_moveTime);
            transform.DOLocalMoveY(0, m_moveTime).OnComplete(() =>
            {
                // After the entry arrives it holds for one second, then squashes back to 0.7 while
                // moving up to 50. It is recycled when that move completes.
                this.CallWithDelay(() =>
                {
                    transform.DOScaleY(0.7f, m_moveTime);
                    transform.DOLocalMoveY(50, m_moveTime).OnComplete(() =>
                    {
                        EntityControl.S.Recycle(gameObject);
                    });
                    // The next entry is created at the start of the exit, not after recycling, so
                    // two entries are visible during the change.
                    CreatNextWinTable();
                }, 1);
            });
        }

        private void CreatNextWinTable()
        {
            EntityControl.S.CreatWinTable();
        }
    }
}
