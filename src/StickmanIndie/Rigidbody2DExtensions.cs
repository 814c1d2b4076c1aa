using UnityEngine;

namespace StickmanIndie
{
    public static class Rigidbody2DExtensions
    {
        /// <summary>
        /// Predicts the flight of the body when it starts with velocity and force is added once,
        /// stepping as the physics does, and returns up to length points segmentDistance apart
        /// along it. gravityScale scales the gravity; 1 is the gravity the body falls with.
        /// </summary>
        public static Vector2[] CalculateMovement(this Rigidbody2D rigidbody, int length, float segmentDistance, Vector2 velocity, Vector2 force, float gravityScale)
        {
            Vector2[] points = new Vector2[length];
            Vector2 position = rigidbody.transform.position;
            velocity += force / rigidbody.mass * Time.fixedDeltaTime;
            float distance = 0;
            int count = 0;
            for (int step = 0; step < 10000 && count < length; step++)
            {
                velocity += Physics2D.gravity * gravityScale * Time.fixedDeltaTime;
                Vector2 next = position + velocity * Time.fixedDeltaTime;
                distance += Vector2.Distance(position, next);
                position = next;
                if (distance >= segmentDistance)
                {
                    points[count++] = position;
                    distance = 0;
                }
            }
            return points;
        }
    }
}
