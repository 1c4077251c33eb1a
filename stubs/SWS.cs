// Replacement for the Simple Waypoint System's splineMove: moves its object along waypoints at a speed, and
// calls what the scene wired at each waypoint it reaches.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public Vector3[] waypoints = new Vector3[0];
        public float speed = 5;
        public int startPoint;
        /// <summary>Called on reaching the waypoint of that index, as the scene wires them.</summary>
        public readonly Dictionary<int, Action> events = new Dictionary<int, Action>();
        int next = -1;
        bool paused;

        public bool isMoving => next >= 0 && !paused;

        /// <summary>Starts from waypoint startPoint.</summary>
        public void StartMove()
        {
            transform.position = waypoints[startPoint];
            next = After(startPoint);
            paused = false;
        }

        /// <summary>Stops for that many seconds; 0 stops until Resume.</summary>
        public void Pause(float seconds)
        {
            paused = true;
            if (seconds > 0) Invoke("Resume", seconds);
        }

        public void Resume() => paused = false;

        int After(int index) => index + 1 < waypoints.Length ? index + 1 : -1;

        void Update()
        {
            if (!isMoving) return;
            float step = speed * Time.deltaTime, left = Vector3.Distance(transform.position, waypoints[next]);
            if (left > step)
            {
                transform.position += (waypoints[next] - transform.position) * (step / left);
                return;
            }
            int reached = next;
            transform.position = waypoints[reached];
            next = After(reached);
            if (events.TryGetValue(reached, out var callback)) callback();
        }
    }
}
