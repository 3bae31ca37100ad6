// Test helper part: the player's seven weapons, as the MainGame scene's editor wiring holds them.
using System;
using UnityEngine;
using static Editor;

public partial class MainGameScene
{
    /// <summary>The weapon of the save's slot (0 ROCK ... 6 PLASMA GUN), throwing its own bullet.</summary>
    public static Weapon WeaponOfSlot(int slot)
    {
        switch (slot)
        {
            case 0: return Rock();
            case 1:
                Boomerang boomerang = Bullet<Boomerang>();
                using (EngineLoop.AssetScope())
                {
                    GameObject ghost = Obj("Ghost", boomerang.transform, typeof(GhostCollider), typeof(CircleCollider2D));
                    ghost.GetComponent<CircleCollider2D>().isTrigger = true;
                    ghost.GetComponent<CircleCollider2D>().radius = 0.4f;
                }
                boomerang.DiminishingFactor = 0.3f;
                boomerang.MinDamagePercentage = 0.2f;
                return Weapon(boomerang, 1);
            case 2: return Weapon(Bullet<BoneScript>(), 2);
            case 3:
                StickyBomb bomb = Bullet<StickyBomb>();
                bomb.tag = "Sticky";
                return Weapon(bomb, 3);
            case 4: return Weapon(Bullet<SquareWheelGhost>(Bullet<SquareWheel>()), 4);
            case 5: return Weapon(Bullet<RailGunBulletv2>(), 5);
            default: return Weapon(Bullet<PlasmaBall>(), 6);
        }
    }
}
