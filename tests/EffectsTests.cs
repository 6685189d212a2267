/*
 * Checks the effects code: the message list, the sprite-sheet explosions, the particle systems and
 * the emitter, body-part bursts, and camera and model movement. Tests that need the graphics
 * device run their body through the shared GameFixture. Private lists are read by member name with
 * GameFixture.Get. Input is faked by assigning Game1.GameHelper's GS or KS directly, and tests
 * that do so set them back to empty states afterwards.
 */
using System;
using System.Collections;
using Avatar_Jetpack;
using AvatarHotDog;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Particle3DSample;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Tests in one xUnit collection share the fixture and run one at a time, so the game's statics
    /// are never touched by two tests at once.
    /// </summary>
    [Collection("Game")]
    public class EffectsTests
    {
        readonly GameFixture Fixture;

        public EffectsTests(GameFixture fixture)
        {
            Fixture = fixture;
        }

        static GameTime Elapsed(double seconds)
        {
            // This builds a GameTime with zero total time, since the code under test reads only
            // the elapsed time.
            return new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(seconds));
        }

        static int Count(object target, string name)
        {
            // The cast to IList means the named member must be a list.
            return ((IList)GameFixture.Get(target, name)).Count;
        }

        [Fact]
        public void MessageEasesToItsSlotAndFadesOut()
        {
            var messages = new MessageSystem(GlobalModelLibrary.Font, Game1.spriteBatch);
            MessageSystem.AddMessage("Hello");
            messages.Update();
            var list = (IList)GameFixture.Get(messages, "Messages");
            // A tenth of the way from (100, 100) to the first slot at (100, 160).
            Assert.Equal(new Vector2(100, 106), (Vector2)GameFixture.Get(list[0], "Position"));
            // Together with the first call this makes 250 updates, after which the message is
            // still listed; the next update removes it.
            for (int i = 0; i < 249; i++)
                messages.Update();
            Assert.Single(list);
            messages.Update();
            Assert.Empty(list);

            // A secret message is added only while LeftShoulder is held, so with an empty pad
            // nothing appears.
            Game1.GameHelper.GS = new GamePadState();
            MessageSystem.AddSecretMessage("Hidden");
            Assert.Empty(list);
            Game1.GameHelper.GS = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, Buttons.LeftShoulder);
            MessageSystem.AddSecretMessage("Shown");
            Game1.GameHelper.GS = new GamePadState();
            Assert.Single(list);
            // Reset clears the static message state so that later tests start empty.
            MessageSystem.Reset();
        }

        [Fact]
        public void ExplosionsPlayTheirFramesAndAFullPoolDropsTheRequest()
        {
            Fixture.Run(() =>
            {
                var effects = new SpriteEffectsManager();
                effects.LoadMovieInstances(Fixture.Game.Content);
                var ships = (IList)GameFixture.Get(effects, "ShipExplosions");
                // The seven requests are 10 px apart, so the sixth one, at index 5, keeps x = 50.
                for (int i = 0; i < 7; i++)
                    effects.AddShipExplosion(new Rectangle(i * 10, 0, 50, 50));
                foreach (MovieInstance ship in ships)
                    Assert.False(ship.done);
                Assert.Equal(50, ((MovieInstance)ships[5]).destinationRect.X);

                int frames = 0;
                // The cap of 100 updates stops the loop if the first explosion never finishes.
                while (!((MovieInstance)ships[0]).done && frames < 100)
                {
                    // Each update advances 0.04 s of game time.
                    effects.Update(Elapsed(0.04), MainGame.GameCamera);
                    frames++;
                    Game1.spriteBatch.Begin();
                    effects.Draw(ref Game1.spriteBatch);
                    Game1.spriteBatch.End();
                }
                // Nine frames a row, four rows.
                Assert.Equal(36, frames);
                Assert.Equal(36, ((MovieInstance)ships[0]).currentFrameCount);

                effects.AddExplosion(Vector3.Zero);
                effects.Update(Elapsed(0.04), MainGame.GameCamera);
                var explosion = (MovieInstance)((IList)GameFixture.Get(effects, "Explosions"))[0];
                // The world origin is projected to screen space with the game camera, so the
                // explosion's rectangle centre has to land within 2 px of that point.
                Vector3 screen = Game1.graphics.GraphicsDevice.Viewport.Project(Vector3.Zero, MainGame.GameCamera.Projection, MainGame.GameCamera.View, Matrix.Identity);
                // Centred on the projected point, to the pixel.
                Assert.InRange(explosion.destinationRect.Center.X - screen.X, -2, 2);
                Assert.InRange(explosion.destinationRect.Center.Y - screen.Y, -2, 2);
                // After a single update the new explosion is on its first frame.
                Assert.Equal(1, explosion.currentFrameCount);
            });
        }

        class CountingSystem : ParticleSystem
        {
            /// <summary>
            /// The null ContentManager is fine here because LoadContent never runs; this system is
            /// only filled and counted, never drawn.
            /// </summary>
            public CountingSystem() : base(null) { Initialize(); }
            protected override void InitializeSettings(ParticleSettings settings)
            {
                settings.MaxParticles = 1000;
                settings.Duration = TimeSpan.FromSeconds(10);
            }
        }

        [Fact]
        public void ParticlesLiveForTheirDurationAndDraw()
        {
            Fixture.Run(() =>
            {
                var particles = new ParticleEffectManager();
                particles.InitilizeParticleStuff(Fixture.Game.Content);
                var jetPack = GameFixture.Get(particles, "JetPackParticles");
                Vector3 position = Vector3.Zero, velocity = Vector3.Up;
                // Each call adds one particle to its own system; the jet-pack particle must still
                // be alive at 0.5 s and gone by 1.1 s.
                particles.AddJetPackSmoke(ref position, ref velocity);
                particles.AddMissileSmoke(ref position);
                particles.AddVortexSmoke(ref position, ref velocity);
                particles.Update(Elapsed(0.5));
                Assert.Equal(1, Count(jetPack, "particles"));
                particles.Draw(MainGame.GameCamera, Elapsed(0.5));
                particles.Update(Elapsed(0.6));
                Assert.Equal(0, Count(jetPack, "particles"));

                // The list is empty before this loop, so 3001 adds stop at the jet-pack limit of
                // 3000 and the last one is dropped.
                for (int i = 0; i < 3001; i++)
                    particles.AddJetPackSmoke(ref position, ref velocity);
                Assert.Equal(3000, Count(jetPack, "particles"));
            });
        }

        [Fact]
        public void EmitterSpawnsAtItsRateAlongThePathMoved()
        {
            var system = new CountingSystem();
            // At 60 particles per second, five steps of 0.1 s give 30 particles while the emitter
            // moves one unit along X per step.
            var emitter = new ParticleEmitter(system, 60, Vector3.Zero);
            for (int i = 0; i < 5; i++)
                emitter.Update(Elapsed(0.1), new Vector3(i + 1, 0, 0));
            Assert.Equal(30, Count(system, "particles"));

            var idle = new CountingSystem();
            // A rate of zero spawns nothing, even over a full second of movement.
            new ParticleEmitter(idle, 0, Vector3.Zero).Update(Elapsed(1), Vector3.One);
            Assert.Equal(0, Count(idle, "particles"));
        }
    
        [Fact]
        public void BodyPartsFlyLeaveSplattersAndComeToRest()
        {
            Fixture.Run(() =>
            {
                var sheet = new Texture2D(Game1.graphics.GraphicsDevice, 32, 32);
                var blood = new Texture2D(Game1.graphics.GraphicsDevice, 32, 32);
                var burst = new BodyPartExplosion();
                burst.Load(ref sheet, ref blood, 2, 2, 2, 2, 6);
                // A burst counts as done until it is activated.
                Assert.True(burst.Done);
                burst.Activate(new Vector2(200, 200), 1);
                Assert.False(burst.Done);
                Assert.True(Count(burst, "Parts") >= 4);
                int updates = 0;
                // The 10000-update cap stops the loop if the parts never come to rest.
                while (!burst.Done && updates < 10000)
                {
                    burst.Update();
                    updates++;
                }
                Assert.True(burst.Done);
                Assert.NotEmpty(burst.Splatters);
                Game1.spriteBatch.Begin();
                burst.Draw(ref Game1.spriteBatch);
                Game1.spriteBatch.End();
            });
        }

        [Fact]
        public void CameraTurnsWithKeysAndReturnsToItsDefaults()
        {
            var camera = new AvatarCamera();
            camera.Projection = MainGame.GameCamera.Projection;
            camera.Update();
            Matrix before = camera.View;
            // Up and W are held for a single MoveCamera call, which leaves the arc at 0.44 and the
            // distance at 13.4.
            Game1.GameHelper.KS = new KeyboardState(Keys.Up, Keys.W);
            camera.MoveCamera();
            Game1.GameHelper.KS = new KeyboardState();
            Assert.Equal(0.44f, camera.cameraArc, 5);
            Assert.Equal(13.4f, camera.cameraDistance, 5);
            camera.Update();
            Assert.NotEqual(before, camera.View);

            // UpdateRegularMode has to bring the view back to exactly the matrix taken before the
            // keys were pressed.
            camera.UpdateRegularMode();
            camera.Update();
            Assert.Equal(before, camera.View);
        }

        [Fact]
        public void ModelMovesWithTheStickScalesWithYAndAAndRebuildsItsWorld()
        {
            var model = new DrawModel(Vector3.Zero, Vector3.Zero, 1);
            // A stick at (1, 0.5) moves the model 0.1 in X and 0.05 in Z; holding Y grows the
            // scale to 1.001, and holding A brings it back to 1.
            Game1.GameHelper.GS = new GamePadState(new Vector2(1, 0.5f), Vector2.Zero, 0, 0, Buttons.Y);
            model.UpdatePosition();
            Assert.Equal(new Vector3(0.1f, 0, 0.05f), model.Position);
            Assert.Equal(1.001f, model.Scale, 5);
            Game1.GameHelper.GS = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, Buttons.A);
            model.UpdatePosition();
            Game1.GameHelper.GS = new GamePadState();
            Assert.Equal(1f, model.Scale, 5);

            model.Position = new Vector3(1, 2, 3);
            // A quarter turn about Y takes unit X to −Z and the scale of 2 doubles it, so X maps
            // to (0, 0, −2) while the translation stays (1, 2, 3).
            model.Rotation = new Vector3(0, MathHelper.PiOver2, 0);
            model.Scale = 2;
            model.UpdateWorld();
            Assert.Equal(new Vector3(1, 2, 3), model.World.Translation);
            Vector3 x = Vector3.Transform(Vector3.UnitX, model.World) - model.World.Translation;
            Assert.True(Vector3.Distance(new Vector3(0, 0, -2), x) < 1e-5f);
        }
}
}
