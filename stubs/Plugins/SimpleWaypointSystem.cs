// Stands in for the Simple Waypoint System asset (SWS): splineMove moves its transform along its
// waypoints over frames while its tween plays; navMove walks its points until stopped.
using System.Collections;
using UnityEngine;
using DG.Tweening;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public Vector3[] waypoints = new Vector3[0];
        public float speed = 5;
        public Tweener tween;
        int next;

        public void StartMove()
        {
            tween = new Tweener();
            next = 0;
            tween.Play();
        }

        // Holds the movement; with no time given it waits for Resume.
        public void Pause(float seconds)
        {
            tween.Pause();
            if (seconds > 0) StartCoroutine(ResumeAfter(seconds));
        }

        IEnumerator ResumeAfter(float seconds)
        {
            yield return new WaitForSeconds(seconds);
            Resume();
        }

        public void Resume() { tween.Play(); }

        void Update()
        {
            if (tween == null || !tween.IsPlaying()) return;
            if (next >= waypoints.Length) { tween.Complete(); return; }
            transform.position = Vector3.MoveTowards(transform.position, waypoints[next], speed * Time.deltaTime);
            if (Vector3.Distance(transform.position, waypoints[next]) == 0) next++;
        }
    }

    public class navMove : MonoBehaviour
    {
        public Vector3[] waypoints = new Vector3[0];
        public float speed = 2;
        bool stopped;
        int next;

        public void Stop() { stopped = true; }

        void Update()
        {
            if (stopped || next >= waypoints.Length) return;
            transform.position = Vector3.MoveTowards(transform.position, waypoints[next], speed * Time.deltaTime);
            if (Vector3.Distance(transform.position, waypoints[next]) == 0) next++;
        }
    }
}
