/*
 * Sets up a particle system for missile exhaust smoke. Its puffs last one second, feel no gravity,
 * and grow from a start size of 0.25 to 0.5 up to an end size of 1 to 2.5. The constructor runs
 * Initialize and LoadContent itself, so the system is ready as soon as it is built.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
#endregion

namespace Particle3DSample
{
    class MissileSmokePlumeParticleSystem : ParticleSystem
    {
        public MissileSmokePlumeParticleSystem(ContentManager content)
            : base(content)
        {
            Initialize();
            LoadContent();
        }


        protected override void InitializeSettings(ParticleSettings settings)
        {

            settings.TextureName = "ParticleEffects/missileSmoke";

            settings.MaxParticles = 2000;

            settings.Duration = TimeSpan.FromSeconds(1);
            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = .25f;

            settings.MinVerticalVelocity = 0;
            settings.MaxVerticalVelocity = .25f;

            settings.Gravity = Vector3.Zero;
            settings.EndVelocity = .45f;
            settings.MinRotateSpeed = -1f;
            settings.MaxRotateSpeed = 1f;

            settings.MinStartSize = .25f;
            settings.MaxStartSize = .5f;

            settings.MinEndSize = 1f;
            settings.MaxEndSize = 2.5f;

        }
    }
}
