/*
 * Keeps a list of one kind of particle and draws each particle as a quad that faces the camera. A
 * subclass fills the settings in InitializeSettings. Initialize must run before AddParticle and
 * LoadContent, and LoadContent before Draw. After AddParticle nothing about a particle changes:
 * Draw derives its position, size, turn and fade from its age, Update only advances the clock and
 * drops expired particles, and SetCamera supplies the matrices Draw uses.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Particle3DSample
{
    /// <summary>
    /// Keeps the live particles of one kind and draws each as a camera-facing textured quad that
    /// moves, grows, turns and fades over its life.
    /// </summary>
    public abstract class ParticleSystem
    {
        /// <summary>
        /// A particle's state is fixed when it is added; everything else is computed from its age
        /// when it is drawn.
        /// </summary>
        struct Particle
        {
            public Vector3 Position;
            public Vector3 Velocity;
            /// <summary>
            /// This is the system clock at birth, so the particle's age is currentTime minus Time.
            /// </summary>
            public float Time;
            public float RotateSpeed;
            public float StartSize;
            public float EndSize;
        }

        ContentManager content;
        ParticleSettings settings;
        List<Particle> particles;
        Texture2D texture;
        BasicEffect effect;
        /// <summary>
        /// Holds the seconds of game time summed by Update, starting from zero.
        /// </summary>
        float currentTime;
        Matrix view = Matrix.Identity;
        Matrix projection = Matrix.Identity;
        /// <summary>
        /// A single static Random is shared by every system.
        /// </summary>
        static Random random = new Random();

        protected ParticleSystem(ContentManager content)
        {
            this.content = content;
        }

        public void Initialize()
        {
            settings = new ParticleSettings();
            InitializeSettings(settings);
            // The list is sized for MaxParticles up front, and AddParticle never lets it grow past
            // that.
            particles = new List<Particle>(settings.MaxParticles);
        }

        public void LoadContent()
        {
            texture = content.Load<Texture2D>(settings.TextureName);
            effect = new BasicEffect(texture.GraphicsDevice);
            effect.TextureEnabled = true;
            // Vertex colour is enabled so that the per-vertex white, scaled down over a particle's
            // life, multiplies the texture and fades it out.
            effect.VertexColorEnabled = true;
            effect.Texture = texture;
        }

        protected abstract void InitializeSettings(ParticleSettings settings);

        /// <summary>
        /// Adds a random horizontal velocity in any direction, a random vertical velocity, spin
        /// and sizes; dropped while MaxParticles are live.
        /// </summary>
        public void AddParticle(Vector3 position, Vector3 velocity)
        {
            // When the system is full the new particle is dropped silently; with MaxParticles
            // 2000, the 2001st live particle is never added.
            if (particles.Count >= settings.MaxParticles)
                return;
            float horizontal = MathHelper.Lerp(settings.MinHorizontalVelocity, settings.MaxHorizontalVelocity, (float)random.NextDouble());
            // A uniform angle spreads the horizontal push evenly around the XZ plane; Y gets its
            // own random amount.
            double angle = random.NextDouble() * MathHelper.TwoPi;
            velocity.X += horizontal * (float)Math.Cos(angle);
            velocity.Z += horizontal * (float)Math.Sin(angle);
            velocity.Y += MathHelper.Lerp(settings.MinVerticalVelocity, settings.MaxVerticalVelocity, (float)random.NextDouble());

            Particle particle;
            particle.Position = position;
            particle.Velocity = velocity;
            // Stamping the current clock means a particle added between two updates counts its age
            // from the last update.
            particle.Time = currentTime;
            particle.RotateSpeed = MathHelper.Lerp(settings.MinRotateSpeed, settings.MaxRotateSpeed, (float)random.NextDouble());
            particle.StartSize = MathHelper.Lerp(settings.MinStartSize, settings.MaxStartSize, (float)random.NextDouble());
            particle.EndSize = MathHelper.Lerp(settings.MinEndSize, settings.MaxEndSize, (float)random.NextDouble());
            particles.Add(particle);
        }

        /// <summary>
        /// Advances time and retires the particles older than Duration.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            currentTime += (float)gameTime.ElapsedGameTime.TotalSeconds;
            float duration = (float)settings.Duration.TotalSeconds;
            // A particle is removed only once its age is strictly greater than Duration: with 1 s,
            // one born at 0 is still there at currentTime 1.0 and gone at 1.1.
            particles.RemoveAll(particle => currentTime - particle.Time > duration);
        }

        public void SetCamera(Matrix view, Matrix projection)
        {
            this.view = view;
            this.projection = projection;
        }

        public void Draw(GameTime gameTime)
        {
            if (particles.Count == 0)
                return;
            float duration = (float)settings.Duration.TotalSeconds;
            // The inverse of the view matrix is the camera's world matrix, and its Right and Up
            // axes span the screen plane that the quads are laid in.
            Matrix camera = Matrix.Invert(view);
            var vertices = new VertexPositionColorTexture[particles.Count * 6];
            for (int i = 0; i < particles.Count; i++)
            {
                Particle particle = particles[i];
                float age = currentTime - particle.Time;
                // This is the fraction of life used, clamped to the range 0 to 1, and it drives
                // the move, the size and the fade.
                float a = MathHelper.Clamp(age / duration, 0, 1);
                // The velocity slows (or speeds) linearly to EndVelocity times itself by the end.
                Vector3 position = particle.Position + particle.Velocity * duration * (a + (settings.EndVelocity - 1) * a * a / 2)
                    + settings.Gravity * age * a;
                // The size is halved because the corners are offset from the centre along ±right
                // and ±up, which makes each side the full size; a particle growing from 1 to 2
                // units is 1.5 units across halfway through.
                float size = MathHelper.Lerp(particle.StartSize, particle.EndSize, a) / 2;
                float rotation = particle.RotateSpeed * age;
                // The screen axes are turned by RotateSpeed times the age in seconds, and right
                // and up stay at right angles to each other.
                Vector3 right = (camera.Right * (float)Math.Cos(rotation) + camera.Up * (float)Math.Sin(rotation)) * size;
                Vector3 up = (camera.Up * (float)Math.Cos(rotation) - camera.Right * (float)Math.Sin(rotation)) * size;
                // The colour falls from opaque at birth to clear at the end of the particle's
                // life.
                Color color = Color.White * (1 - a);
                var topLeft = new VertexPositionColorTexture(position - right + up, color, new Vector2(0, 0));
                var topRight = new VertexPositionColorTexture(position + right + up, color, new Vector2(1, 0));
                var bottomLeft = new VertexPositionColorTexture(position - right - up, color, new Vector2(0, 1));
                var bottomRight = new VertexPositionColorTexture(position + right - up, color, new Vector2(1, 1));
                // Each quad is two triangles, TL-TR-BL and BL-TR-BR, so it takes six vertices, and
                // the draw call counts particles times two primitives.
                vertices[i * 6] = topLeft;
                vertices[i * 6 + 1] = topRight;
                vertices[i * 6 + 2] = bottomLeft;
                vertices[i * 6 + 3] = bottomLeft;
                vertices[i * 6 + 4] = topRight;
                vertices[i * 6 + 5] = bottomRight;
            }
            GraphicsDevice device = effect.GraphicsDevice;
            device.BlendState = BlendState.AlphaBlend;
            // With DepthRead the particles are hidden by the scene but write no depth, so
            // overlapping quads do not cut each other off.
            device.DepthStencilState = DepthStencilState.DepthRead;
            // Culling is off because a turned quad's winding can face either way.
            device.RasterizerState = RasterizerState.CullNone;
            effect.World = Matrix.Identity;
            effect.View = view;
            effect.Projection = projection;
            foreach (EffectPass pass in effect.CurrentTechnique.Passes)
            {
                pass.Apply();
                device.DrawUserPrimitives(PrimitiveType.TriangleList, vertices, 0, particles.Count * 2);
            }
        }
    }
}
