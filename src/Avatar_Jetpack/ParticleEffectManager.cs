/*
 * Owns three particle systems, for jetpack smoke, missile smoke and vortex smoke, and passes frame
 * updates, drawing and new particles on to them. InitilizeParticleStuff must run before any other
 * method, because it creates the systems the rest call into.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Particle3DSample;
using AvatarHotDog;

#endregion

namespace Avatar_Jetpack
{
    public class ParticleEffectManager
    {
        ParticleSystem JetPackParticles;
        ParticleSystem MissileSmokePlumeParticles;
        ParticleSystem VortexParticles;
        Effect particleEffect;

        public void InitilizeParticleStuff(ContentManager Content)
        {
            

            particleEffect = Content.Load<Effect>("ParticleEffects/particle");
            JetPackParticles = new SmokePlumeParticleSystem(Content);
            MissileSmokePlumeParticles = new MissileSmokePlumeParticleSystem(Content);
            VortexParticles = new VortexParticleSystem(Content);

            MissileSmokePlumeParticles.Initialize();
            JetPackParticles.Initialize();
            VortexParticles.Initialize();
        }

        public void Update(GameTime gameTime)
        {
            JetPackParticles.Update(gameTime);
            MissileSmokePlumeParticles.Update(gameTime);
            VortexParticles.Update(gameTime);

        }

        public void Draw(AvatarCamera Cam, GameTime gameTime)
        {

            // All three systems get the camera matrices before any of them draws, so each frame
            // uses the current view.
            JetPackParticles.SetCamera(Cam.View, Cam.Projection);
            MissileSmokePlumeParticles.SetCamera(Cam.View, Cam.Projection);
            VortexParticles.SetCamera(Cam.View, Cam.Projection);

            VortexParticles.Draw(gameTime);
            JetPackParticles.Draw(gameTime);
            MissileSmokePlumeParticles.Draw(gameTime);

        }

        /// <summary>
        /// Position and velocity are taken by ref but are only read and handed on to the system.
        /// </summary>
        public void AddVortexSmoke(ref Vector3 Position, ref Vector3 Velocity)
        {
            VortexParticles.AddParticle(Position, Velocity);
        }

        public void AddMissileSmoke(ref Vector3 Position)
        {
            // Missile smoke gets no starting velocity here, so its motion comes only from the
            // system's own velocity settings.
            MissileSmokePlumeParticles.AddParticle(Position, Vector3.Zero);
        }

        public void AddJetPackSmoke(ref Vector3 Position, ref Vector3 Velocity)
        {
            JetPackParticles.AddParticle(Position, Velocity);
        }

       
    }
}
