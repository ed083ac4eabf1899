/*
 * Tests game parts against the shared GameFixture: a particle subclass that records the particles
 * it starts, the music player, and sprites on an emptied trial level. Sprite tests build on
 * EmptyLevel, which starts a trial game and then wipes it, and on Shoot, which adds a player
 * bullet and runs one 1/60 s sprite update. Stats, Camera, Surface and SpriteList are reached
 * through static members that carry over between tests, so each test resets what it asserts on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace DistantGalaxies.Tests
{
    /// <summary>
    /// The classes the sprites call: particles, music, the player's bullet and the static wave.
    /// </summary>
    [Collection("Game")]
    public class PartsTests
    {
        readonly GameFixture mGame;

        public PartsTests(GameFixture game)
        {
            mGame = game;
        }

        /// <summary>
        /// A particle system like the game's own, that keeps the particles it starts.
        /// </summary>
        class RecordingParticleSystem : ParticleSystem
        {
            public List<Particle> Started = new List<Particle>();

            /// <summary>
            /// The test expects this system to hold at most ten particles at once, given the 2
            /// passed here and a maxNumParticles of 5.
            /// </summary>
            public RecordingParticleSystem(GameMain game)
                : base(game, 2)
            {
            }

            /// <summary>
            /// These ranges are the ones the test checks: 3 to 5 particles per effect and lifetimes
            /// of 0.5 to 1 second. Speeds above zero make every particle leave its start point.
            /// </summary>
            protected override void InitializeConstants()
            {
                textureFilename = "smoke";
                minInitialSpeed = 10;
                maxInitialSpeed = 20;
                minLifetime = 0.5f;
                maxLifetime = 1.0f;
                minScale = maxScale = 1;
                minNumParticles = 3;
                maxNumParticles = 5;
            }

            protected override void InitializeParticle(Particle p, Vector2 where)
            {
                // The base runs first, so the recorded particle already carries its position and
                // lifetime.
                base.InitializeParticle(p, where);
                Started.Add(p);
            }
        }

        [Fact]
        public void ParticlesStartInRangeRetireAndStayWithinThePool()
        {
            RecordingParticleSystem system = new RecordingParticleSystem(mGame.Game);
            Vector2 where = new Vector2(100, 200);

            system.AddParticles(where);
            Assert.InRange(system.Started.Count, 3, 5);
            Assert.All(system.Started, p => Assert.Equal(where, p.Position));
            Assert.All(system.Started, p => Assert.InRange(p.Lifetime, 0.5f, 1.0f));

            // Two effects of at most five particles fit in the pool, whatever is asked.
            for (int i = 0; i < 5; i++)
                system.AddParticles(where);
            // The first call gave 3 to 5 particles and five more calls ask for at least 15, yet
            // only ten are started in all.
            Assert.Equal(10, system.Started.Count);

            // A 0.25 s step is shorter than the 0.5 s minimum lifetime, so no particle retires,
            // and a speed of at least 10 moves each one.
            system.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(0.25)));
            Assert.All(system.Started, p => Assert.True(p.Active));
            Assert.All(system.Started, p => Assert.NotEqual(where, p.Position));
            // After a further 1 s every particle is 1.25 s old, which is past the 1 s maximum
            // lifetime.
            system.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1)));
            Assert.All(system.Started, p => Assert.False(p.Active));

            // Retired particles serve the next effect.
            system.Started.Clear();
            system.AddParticles(where);
            Assert.InRange(system.Started.Count, 3, 5);
        }

        [Fact]
        public void MusicPlaysTheSongItIsAskedForByItsContentName()
        {
            // The argument is a content path that includes its folder, while the active song is
            // named without the folder.
            Music.Play("Music\\game");
            Assert.Equal("game", MediaPlayer.Queue.ActiveSong.Name);

            Music.Play("Music\\menu");
            Assert.Equal("menu", MediaPlayer.Queue.ActiveSong.Name);
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
        }

        /// <summary>
        /// A fresh trial level with no walls or markers, and nothing on it.
        /// </summary>
        void EmptyLevel()
        {
            // Trial mode is set before the status change so that the single frame that follows
            // starts a trial game. The walls, markers and sprites are cleared only after that
            // frame has built them.
            Guide.SimulateTrialMode = true;
            GameMain.GameStatus = GameMain.Status.NEWGAME;
            mGame.Frames(1);
            Array.Clear(Surface.mBoundMap);
            SpriteList.Clear();
        }

        /// <summary>
        /// Fires a player bullet from the target's centre and runs the sprites for one frame.
        /// </summary>
        SpriteBullet Shoot(Sprite target, int damage)
        {
            return Shoot(target.Position + new Vector2(target.DisplayWidth / 2, target.DisplayHeight / 2), damage);
        }

        /// <summary>
        /// Fires a player bullet from the given point and runs the sprites for one frame.
        /// </summary>
        SpriteBullet Shoot(Vector2 at, int damage)
        {
            SpriteBullet bullet = new SpriteBullet(180, damage);
            bullet.LoadContent(mGame.Game.Content);
            bullet.Position = at;
            bullet.mStartPosition = at;
            SpriteList.Add(bullet);
            // A single 1/60 s update lets the bullet meet any sprite at its start point before the
            // caller checks the result.
            SpriteList.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1 / 60.0)));
            return bullet;
        }

        [Fact]
        public void PlayerBulletDamagesCountsAndScoresTheEnemyItHits()
        {
            EmptyLevel();
            Vector2 place = Camera.Position + new Vector2(300, 200);
            SpriteWaveStatic enemy = new SpriteWaveStatic();
            enemy.LoadContent(mGame.Game.Content);
            enemy.Position = place;
            SpriteList.Add(enemy);
            // These are zeroed because Stats carries over from earlier tests.
            Stats.Score = 0;
            Stats.BulletsImpact = 0;
            Stats.EnemiesKilled = 0;

            SpriteBullet bullet = Shoot(enemy, 1);
            Assert.Equal(Sprite.Status.Disabled, bullet.StatusCurrent);
            // One point of damage leaves 2, so this enemy starts with 3 energy, and the 2 from the
            // next shot empties it.
            Assert.Equal(2, enemy.Energy);
            Assert.Equal(1, Stats.BulletsImpact);
            Assert.Equal(0, Stats.EnemiesKilled);

            Shoot(enemy, 2);
            Assert.Equal(Sprite.Status.Disabled, enemy.StatusCurrent);
            Assert.Equal(enemy.Score, Stats.Score);
            Assert.Equal(1, Stats.EnemiesKilled);

            // A mine adds its score but is not a kill.
            SpriteStatic mine = new SpriteStatic(false);
            mine.LoadContent(mGame.Game.Content);
            mine.Score = 50;
            // The mine sits 200 px right of the disabled enemy, so a bullet fired from the mine's
            // centre meets only the mine.
            mine.Position = place + new Vector2(200, 0);
            SpriteList.Add(mine);
            Shoot(mine, 3);
            Assert.Equal(Sprite.Status.Disabled, mine.StatusCurrent);
            Assert.Equal(enemy.Score + 50, Stats.Score);
            Assert.Equal(1, Stats.EnemiesKilled);
        }

        [Fact]
        public void RandomAttackerWhoseTargetIsWhereItStandsStaysThere()
        {
            EmptyLevel();
            // Whole pixels, as the attacker moves in them.
            Vector2 place = new Vector2(300, (int)Camera.Position.Y + 200);
            SpriteRandomAttack enemy = new SpriteRandomAttack();
            enemy.LoadContent(mGame.Game.Content);
            enemy.Position = place;
            // The private destination is set to the spot the enemy already stands on, so an
            // unchanged Position shows it does not move away from a target it has reached.
            typeof(SpriteRandomAttack).GetField("mPositionDest", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(enemy, place);
            SpriteList.Add(enemy);

            SpriteList.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1 / 60.0)));
            Assert.Equal(place, enemy.Position);
        }

        [Fact]
        public void SkipperEyeHidesOnlyFromPlayerBulletsComingUpUnderIt()
        {
            EmptyLevel();
            SpriteSkipper eye = new SpriteSkipper();
            eye.LoadContent(mGame.Game.Content);
            eye.Position = Camera.Position + new Vector2(400, 300);
            SpriteList.Add(eye);

            // Far to the left, and far above.
            Shoot(eye.Position + new Vector2(-300, eye.DisplayHeight + 10), 1);
            Shoot(eye.Position + new Vector2(eye.DisplayWidth / 2, -250), 1);
            // Each miss differs from the hit below in one axis only: the first is at the hit's
            // height but 300 px to the left, and the second is on the centre line but 250 px
            // above.
            Assert.Equal(Sprite.Status.Idle, eye.StatusCurrent);

            Shoot(eye.Position + new Vector2(eye.DisplayWidth / 2, eye.DisplayHeight + 10), 1);
            Assert.Equal(Sprite.Status.Blinking, eye.StatusCurrent);
        }

        [Fact]
        public void StaticWaveMarkerSpawnsAnEnemyThatKeepsItsPlace()
        {
            EmptyLevel();
            int row = 10;
            Camera.Position = new Vector2(0, row * Surface.TileDisplayHeight + 20);
            Camera.Pause = 5;
            // The code goes in the high byte with a zero low byte, the layout LevelDataTests
            // checks, so this cell is a marker with no wall.
            Surface.mBoundMap[row, 4] = (ushort)((int)Constants.Live.oWAVESTATIC << 8);
            int enemies = Stats.Enemies;

            mGame.Frames(1);
            SpriteWaveStatic wave = SpriteList.mSpriteList.OfType<SpriteWaveStatic>().Single();
            Assert.Equal(enemies + 1, Stats.Enemies);
            // The marker is cleared from the bound map once its enemy exists.
            Assert.Equal(0, Surface.mBoundMap[row, 4]);
            Vector2 place = wave.Position;
            Assert.Equal(4 * Surface.TileDisplayWidth, place.X);

            mGame.Frames(20);
            // Twenty more frames leave the static wave exactly where it spawned.
            Assert.Equal(place, wave.Position);
        }
    }
}
