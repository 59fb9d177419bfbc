/*
 * MonoBehaviour in the GALMEREX namespace exposing a public, parameterless ApplyCollisionRules
 * method.
 */
using UnityEngine;

namespace GALMEREX
{
    public class CollisionManager : MonoBehaviour
    {
        public void ApplyCollisionRules()
        {
        }
    }
}
