/*
 * Once a falling gold item reaches local Y -800 or lower, it turns off its Rigidbody gravity and
 * returns to the object pool.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class GoldItem : MonoBehaviour
    {
        void Update()
        {
            if (transform.localPosition.y <= -800)
                Remove();
        }

        void Remove()
        {
            gameObject.GetComponent<Rigidbody>().useGravity = false;
            GameObjectPoolMgr.S.Recycle(this.gameObject);
        }
    }
}
