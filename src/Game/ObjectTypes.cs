/*
 * Lists the object kinds; None is zero, so it is the default value.
 */
using UnityEngine;

namespace Game
{
    public enum ObjectTypes
    {
        None,
        Bullet,
        Static,
    };
}
