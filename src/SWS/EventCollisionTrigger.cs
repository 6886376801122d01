using UnityEngine;
using UnityEngine.Events;

namespace SWS
{
    /// <summary>
    /// This component invokes an unitys event when object enters the trigger collider.
    /// This effectively allows you to operate things that are not supported by the system: open door or adding things to inventory.
    /// </summary>
    public class EventCollisionTrigger : MonoBehaviour
    {
        public UnityEvent myEvent;
        public bool onTrigger = true;
        public bool onCollision = true;

        /// <summary>
        /// Both handlers invoke the same event; the flags let one kind of contact be ignored.
        /// </summary>
        void OnTriggerEnter(Collider other)
        {
            if (!onTrigger)
                return;

            myEvent.Invoke();
        }

        void OnCollisionEnter(Collision other)
        {
            if (!onCollision)
                return;

            myEvent.Invoke();
        }

        //use in the Unity Editor to push;
        public void ApplyForce(int power)
        {
            Vector3 explosionPos = transform.position;
            float radius = 5.0f;

            //applying force to all colliders in the radius
            Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
            foreach (Collider item in colliders)
            {
                navMove nav = item.GetComponent<navMove>();
                if (nav != null)
                {
                    //navMove has to be stopped first
                    nav.Stop();
                    // Disabling the NavMeshAgent and making the collider solid lets the explosion
                    // force below move the object without the agent keeping it on the navmesh.
                    item.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
                    item.isTrigger = false;
                }

                Rigidbody rb = item.GetComponent<Rigidbody>();
                if (rb != null)
                    rb.AddExplosionForce(power, explosionPos, radius, 100);
            }
        }
    }
}
