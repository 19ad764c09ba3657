// Stand-in for the game's engine layer XEL (XEL.Camera): a real perspective camera on the XNA stand-in's math; not the real library.
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace XEL
{
    /// <summary>
    /// A perspective camera at Position looking at Target. Its clip planes (1 to 100000 units) suit a
    /// level thousands of units wide seen from a few thousand units up.
    /// </summary>
    public class Camera
    {
        private const float NearPlane = 1f;
        private const float FarPlane = 100000f;

        private float aspectRatio = 1f;

        public Vector3 Position { get; set; } = new Vector3(0f, 0f, 1f);

        public Vector3 Target { get; set; } = Vector3.Zero;

        public Vector3 Up { get; set; } = Vector3.Up;

        /// <summary>The vertical field of view in radians.</summary>
        public float FieldOfView { get; } = (float)(Math.PI / 4.0);

        /// <summary>Where the game's sound is heard from.</summary>
        public AudioListener Listener { get; } = new AudioListener();

        /// <summary>Takes the aspect ratio of the viewport drawn into.</summary>
        public void SetSize(Viewport viewport)
        {
            if (viewport.AspectRatio > 0f)
            {
                aspectRatio = viewport.AspectRatio;
            }
        }

        public Matrix View
        {
            get { return Matrix.CreateLookAt(Position, Target, Up); }
        }

        public Matrix Projection
        {
            get { return Matrix.CreatePerspectiveFieldOfView(FieldOfView, aspectRatio, NearPlane, FarPlane); }
        }

        /// <summary>The unit vector from Position towards Target.</summary>
        public Vector3 Forward
        {
            get
            {
                Vector3 forward = Target - Position;
                forward.Normalize();
                return forward;
            }
        }

        /// <summary>What the camera sees.</summary>
        public BoundingFrustum Frustum
        {
            get { return new BoundingFrustum(View * Projection); }
        }
    }
}
