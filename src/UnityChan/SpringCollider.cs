/*
 * Holds a sphere radius and draws it as a green wire gizmo when selected.
 */
using UnityEngine;

namespace UnityChan
{
    public class SpringCollider : MonoBehaviour {

        public float radius = 0.5f;

        void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.green;
            Gizmos.DrawWireSphere(transform.position, radius);
        }
    }
}
