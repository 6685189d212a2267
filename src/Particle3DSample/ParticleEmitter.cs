using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Particle3DSample
{
    /// <summary>
    /// Spawns particles at a fixed rate along the path the emitter moved, so the spacing does not
    /// depend on frame rate.
    /// </summary>
    public class ParticleEmitter
    {
        ParticleSystem particleSystem;

        float timeBetweenParticles;

        Vector3 previousPosition;

        float timeLeftOver;

        public ParticleEmitter(ParticleSystem particleSystem,
                               float particlesPerSecond,
                               Vector3 initialPosition)
        {
            this.particleSystem = particleSystem;

            // For example, 60 per second gives about 0.0167 s between particles. A rate of zero
            // gives infinity, so nothing ever spawns.
            timeBetweenParticles = 1 / particlesPerSecond;

            previousPosition = initialPosition;
        }

        /// <summary>
        /// Updates the emitter, creating new particles if enough time has passed
        /// since the last call.
        /// </summary>
        public void Update(GameTime gameTime, Vector3 newPosition)
        {
            if (gameTime == null)
                throw new ArgumentNullException("gameTime");

            float dt = (float)gameTime.ElapsedGameTime.TotalSeconds;

            // A zero-length frame would divide by zero when working out velocity, so nothing
            // spawns then.
            if (dt > 0)
            {
                // Work out how fast the emitter moved during the last frame.
                Vector3 velocity = (newPosition - previousPosition) / dt;

                // Example: spacing 0.01, leftover 0.004 and dt 0.016 give 0.020, which spawns one
                // particle and carries 0.010 over, because the loop test is strict.
                float timeToSpend = timeLeftOver + dt;

                float currentTime = -timeLeftOver;

                // If we had any particles left over last frame,
                // use them up before generating any new ones.

                // Keep spawning particles until we have used
                // up all the time that passed since last frame.
                while (timeToSpend > timeBetweenParticles)
                {
                    currentTime += timeBetweenParticles;

                    timeToSpend -= timeBetweenParticles;

                    // Places each particle along this frame's movement. In the example, currentTime
                    // is 0.006 and dt is 0.016, which gives 0.375 of the way.
                    float newParticlePosRatio = currentTime / dt;

                    //Lerp the transform of the particle
                    Vector3 newParticlePos = Vector3.Lerp(previousPosition,
                                                          newPosition,
                                                          newParticlePosRatio);

                    particleSystem.AddParticle(newParticlePos, velocity);
                    
                                 
                }

                //If any time is left, carry it over to next frame.
                timeLeftOver = timeToSpend;

            }

            // Updated even on zero-length frames, so the next velocity is measured from here.
            previousPosition = newPosition;
        }
    }
}
