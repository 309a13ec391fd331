/*
 * A MonoBehaviour with empty Start and Update, so attaching it has no runtime effect.
 */
using UnityEngine;
using SydaTia.Game;

public class FlopAgainPopPanel : MonoBehaviour {

    void Start()
    {

    }

    void Update()
    {

    }
}
