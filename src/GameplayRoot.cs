/*
 * A scene component with a single private game-state flag and no behaviour.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class GameplayRoot : MonoBehaviour
    {
        private bool m_IsGame;
    }
}
