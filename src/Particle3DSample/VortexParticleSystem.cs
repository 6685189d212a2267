/*
 * Configures vortex smoke: up to 2000 particles, each living one second, with a small random drift
 * of up to 0.1 both sideways and upward. Particles slow to 0.45 of their start speed with no
 * gravity, grow from 0.5–1 to 1–2 units, and spin either way at up to 3 radians per second.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace Particle3DSample
{
    class VortexParticleSystem : ParticleSystem
    {
        public VortexParticleSystem(ContentManager content)
            : base(content)
        {
            // Initialize has to come first, because LoadContent reads TextureName from the
            // settings it fills.
            Initialize();
            LoadContent();
        }

        protected override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = "ParticleEffects/VortexSmoke";
            settings.MaxParticles = 2000;
            settings.Duration = TimeSpan.FromSeconds(1);

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = .1f;

            settings.MinVerticalVelocity = 0;
            settings.MaxVerticalVelocity = .1f;

            settings.Gravity = Vector3.Zero;
            settings.EndVelocity = .45f;

            // Vortex smoke spins faster than the plumes.
            settings.MinRotateSpeed = -3;
            settings.MaxRotateSpeed = 3;

            settings.MinStartSize = .5f;
            settings.MaxStartSize = 1;

            settings.MinEndSize = 1;
            settings.MaxEndSize = 2;
        }
    }
}
