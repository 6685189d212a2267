/*
 * Configures a smoke particle system for a jetpack trail. Particles live one second, drift slowly
 * with no gravity, spin either way and grow from size 1 to between 2 and 4.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Particle3DSample
{
    class SmokePlumeParticleSystem : ParticleSystem
    {
        public SmokePlumeParticleSystem(ContentManager content)
            : base(content)
        {
            // Initialize and LoadContent are called from the constructor here, so the system is
            // ready as soon as it is created, with no separate setup calls.
            Initialize();
            LoadContent();
        }


        /// <summary>
        /// Initializes these particle settings.
        /// </summary>
        protected override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = "ParticleEffects/JetPackSmoke";

            settings.MaxParticles = 3000;

            settings.Duration = TimeSpan.FromSeconds(1);

            settings.MinHorizontalVelocity = .1f;
            settings.MaxHorizontalVelocity = .3f;

            settings.MinVerticalVelocity = 0;
            settings.MaxVerticalVelocity = .025f;

            settings.Gravity = Vector3.Zero;

            settings.EndVelocity = .45f;

            settings.MinRotateSpeed = -1;
            settings.MaxRotateSpeed = 1;

            settings.MinStartSize = 1;
            settings.MaxStartSize = 1;

            settings.MinEndSize = 2;
            settings.MaxEndSize = 4;
        }
    }
}
