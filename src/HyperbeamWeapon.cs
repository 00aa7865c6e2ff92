/*
 * A continuous beam weapon that pairs a particle effect with a PlayerBeam collision projectile.
 * The constructor builds the red effect for Color.Red and the black one for any other color,
 * registers it with the particle engine and initializes the hit box. Update keeps the emitter and
 * the box pinned 60 pixels ahead of the owner. Fire turns emission on and revives the box if it is
 * no longer alive.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PaperSky
{
    public class HyperbeamWeapon : Weapon
    {
        public GameObject Owner;

        public RedHyperBeam RedBeam;

        public BlackHyperBeam BlackBeam;

        public BeamProjectile BeamCollisionBox;
        
        public Color BeamColor; 

        public HyperbeamWeapon(GameObject owner, Color beamColor)
        {

            this.BeamColor = beamColor;
            Owner = owner;
            this.FireDelay = 0;


            // Owner must be non-null here, since its Position seeds both the effect and the hit
            // box.
            if (beamColor == Color.Red)
            {
                RedBeam = new RedHyperBeam(Owner.Position);
                BeamCollisionBox = new BeamProjectile(Projectile.ProjectileType.PlayerBeam, Owner, Owner.Position, Vector2.Zero);
                BeamCollisionBox.Initialize();
                // Add the beam to the particle engine
                ParticleEngine.Collection.Add(this.RedBeam);

            }
            else
            {
                this.BlackBeam = new BlackHyperBeam(Owner.Position);
                BeamCollisionBox = new BeamProjectile(Projectile.ProjectileType.PlayerBeam, Owner, Owner.Position, Vector2.Zero);
                BeamCollisionBox.Initialize();
                // Add the beam to the particle engine
                ParticleEngine.Collection.Add(this.BlackBeam);

            }


        }

        /// <summary>
        /// Left empty because the single hit box is created in the constructor and not spawned per
        /// shot.
        /// </summary>
        protected override void CreateProjectile(Vector2 direction)
        {
        }

        public override void Update(GameTime gameTime)
        {
            // Set this weapons emitter to be a few pixels to the right of the plane
            // on top of the cannon

            if (this.BeamColor == Color.Red)
            {
                RedBeam.EmitterLocation = new Vector2(Owner.Position.X + 60, Owner.Position.Y - 3);
            }
            else
            {
                this.BlackBeam.EmitterLocation = new Vector2(Owner.Position.X + 60, Owner.Position.Y - 3);
            }



            if (BeamCollisionBox != null)
            {
                BeamCollisionBox.Position = Owner.Position;
                // Only X and Y move, so the box keeps its size; it starts at the same 60-pixel
                // offset as the emitter.
                BeamCollisionBox.CollisionBox.X = (int)Owner.Position.X + 60;
                BeamCollisionBox.CollisionBox.Y = (int)Owner.Position.Y - 10;
            
            }
           
        }



        public override bool Fire(Vector2 direction)
        {

            if (this.BeamColor == Color.Red)
            {
                this.RedBeam.Emit = true;
            }
            else
            {
                this.BlackBeam.Emit = true;
            }

            // Initialize runs only when the box is not alive, so repeated Fire calls reuse the
            // live box.
            if (!BeamCollisionBox.IsAlive)
            {
                this.BeamCollisionBox.Initialize();
            }

            // Reports success on every call, with no ammo or delay check in this method.
            return true;


        }


    }
}
