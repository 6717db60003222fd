// The prefabs that the scenes and scripts load: playable and display characters, every tile with
// its part, clouds, the death splatter, the splash, the bullet, the gift and the analytics object.
// Placeholder art: a GameObject with a MeshRenderer and a box Collider where one is needed.
using System.Linq;
using Stubs;
using UnityEngine;

namespace Host
{
    public static class Assets
    {
        public static GameObject Cloud;
        public static GameObject Analytics;
        public static GameObject Gift;
        public static Material Disabled;

        public static GameObject Child(GameObject parent, string name, Vector3 position)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            go.transform.localPosition = position;
            return go;
        }

        // Placeholder art: a renderer with a plain material of its own.
        public static MeshRenderer Art(GameObject go)
        {
            var renderer = go.AddComponent<MeshRenderer>();
            renderer.material = new Material(Shader.Find("Standard"));
            return renderer;
        }

        public static GameObject Box(GameObject parent, string name, Vector3 position, Vector3 size, bool trigger)
        {
            var go = Child(parent, name, position);
            Art(go);
            var box = go.AddComponent<Collider>();
            box.size = size;
            box.isTrigger = trigger;
            return go;
        }

        static string[] Paths(System.Type holder)
        {
            return holder.GetFields().Select(f => (string)f.GetValue(null)).ToArray();
        }

        public static void Register()
        {
            var cube = Engine.Prefab("CloudCube");
            Art(cube);
            Cloud = Engine.Prefab("Cloud");
            Cloud.AddComponent<CloudCreator>().cloudCubePrefab = cube;
            Cloud.AddComponent<CloudMovement>();

            Analytics = Engine.Prefab("GoogleAnalytics");
            Analytics.tag = "GoogleAnalytics";
            Analytics.AddComponent<GoogleAnalyticsV4>();

            Gift = Engine.Prefab("Gift");
            Gift.tag = "Gift";
            Art(Gift);
            Gift.AddComponent<Rigidbody>().isKinematic = true;
            Gift.AddComponent<GiftBouncer>().blowupAnimationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 0.3f), new Keyframe(1f, 1f));
            Child(Gift, "CoinsParticleSystem", Vector3.zero).AddComponent<ParticleSystem>();

            Disabled = new Material(Shader.Find("Disabled"));

            var death = Engine.Prefab("DeathSplatter");
            death.AddComponent<StartDeathAnimation>();
            for (var i = 0; i < 8; i++)
            {
                var piece = Child(death, "Cube", new Vector3(i % 2 - 0.5f, i / 4 - 0.5f, i / 2 % 2 - 0.5f) * 0.5f);
                var color = piece.AddComponent<CubeColor>();
                color.meshRenderer = Art(piece);
                color.rigidBody = piece.AddComponent<Rigidbody>();
                piece.AddComponent<DestroyAfterTime>().destroyTime = 3f;
            }

            foreach (var path in Paths(typeof(CharacterPrefabs)))
            {
                Engine.RegisterPrefab(path, Player(path, death));
            }
            foreach (var path in Paths(typeof(TilePrefabs)))
            {
                Engine.RegisterPrefab(path, Tile(path));
            }
            foreach (var entry in GameCharacters.GetSelectableCharacters())
            {
                var shown = Engine.Prefab(entry.Value.Name);
                Art(Child(shown, "Body", new Vector3(0f, 10f, 0f)));
                Art(Child(shown, "Head", new Vector3(0f, 25f, 0f)));
                Engine.RegisterPrefab(entry.Value.PrefabPath, shown);
            }
        }

        static GameObject Player(string path, GameObject death)
        {
            var player = Engine.Prefab(path.Substring(path.IndexOf('/') + 1));
            player.tag = "Player";
            var rotator = Child(player, "Rotator", Vector3.zero);
            var model = Child(rotator, "Model", Vector3.zero);
            Art(model);
            var body = player.AddComponent<Rigidbody>();
            body.isKinematic = true;
            player.AddComponent<Collider>().size = new Vector3(1f, 1.4f, 1f);
            var controller = player.AddComponent<PlayerController>();
            controller.Rotator = rotator;
            controller.model = model;
            controller.rigidBody = body;
            controller.audioSource = player.AddComponent<AudioSource>();
            controller.deathAnimationPrefab = death;
            controller.jumpSound = new AudioClip("Jump", 0.3f);
            controller.landingSound = new AudioClip("Landing", 0.2f);
            controller.deathSound = new AudioClip("Death", 0.8f);
            if (path == CharacterPrefabs.Croc)
            {
                player.AddComponent<CrocFireEffect>().fireParticleSystem = Child(player, "Fire", new Vector3(0f, 0.5f, 0.6f)).AddComponent<ParticleSystem>();
            }
            return player;
        }

        // Parts that move in their own units stand in a holder a quarter of the tile's scale.
        static GameObject Holder(GameObject tile)
        {
            var holder = Child(tile, "Holder", Vector3.zero);
            holder.transform.localScale = Vector3.one * 0.25f;
            return holder;
        }

        // The part of the name after " - " says what stands on the tile.
        static GameObject Tile(string path)
        {
            var name = path.Substring(path.IndexOf('/') + 1);
            var part = name.Contains(" - ") ? name.Substring(name.IndexOf(" - ") + 3) : string.Empty;
            var tile = Engine.Prefab(name);
            Art(tile);
            tile.AddComponent<Collider>().size = new Vector3(4f, 1f, 4f);
            tile.AddComponent<TileShake>();
            tile.AddComponent<TileFallDown>();
            tile.AddComponent<Bumpable>();
            switch (part)
            {
                case "":
                    break;
                case "Coin":
                    var coin = Box(Holder(tile), "Coin", new Vector3(0f, 12f, 0f), Vector3.one * 4f, true);
                    var coinScript = coin.AddComponent<Coin>();
                    coinScript.audioSource = coin.AddComponent<AudioSource>();
                    coinScript.coinClip = new AudioClip("Coin", 0.5f);
                    break;
                case "Gate":
                    var door = tile.AddComponent<Door>();
                    door.leftWing = Box(tile, "LeftWing", new Vector3(-2f, 3f, 0f), Vector3.one * 2f, true);
                    door.rightWing = Box(tile, "RightWing", new Vector3(2f, 3f, 0f), Vector3.one * 2f, true);
                    foreach (var wing in new[] { door.leftWing, door.rightWing })
                    {
                        wing.GetComponent<Collider>().center = new Vector3(wing == door.leftWing ? 1f : -1f, 0f, 0f);
                        wing.AddComponent<EnemyTileController>();
                    }
                    break;
                case "Spikes":
                    var spikes = Box(Holder(tile), "Spikes", Vector3.zero, new Vector3(8f, 4f, 8f), true);
                    spikes.AddComponent<MovingSpikes>();
                    spikes.AddComponent<EnemyTileController>();
                    break;
                case "Airhole":
                    var splash = Engine.Prefab("Splash");
                    splash.AddComponent<ParticleSystem>();
                    splash.AddComponent<DestroyAfterTime>().destroyTime = 1f;
                    Box(tile, "Airhole", new Vector3(0f, 3f, 0f), Vector3.one * 2f, true).AddComponent<AirholeEnemyTileController>().waterSplash = splash;
                    break;
                case "Shooter":
                    var bullet = Engine.Prefab("Bullet");
                    bullet.AddComponent<Bullet>();
                    bullet.AddComponent<EnemyTileController>();
                    bullet.AddComponent<Rigidbody>().isKinematic = true;
                    var bulletBox = bullet.AddComponent<Collider>();
                    bulletBox.isTrigger = true;
                    Art(Child(bullet, "BulletModel", Vector3.zero));
                    bullet.AddComponent<DestroyWhenFarFromPlayer>();
                    tile.AddComponent<Shooter>().BulletPrefab = bullet;
                    tile.AddComponent<DestroyWhenFarFromPlayer>();
                    break;
                case "BulletCatcher":
                    var catcher = Box(tile, "Catcher", new Vector3(0f, 2f, 0f), new Vector3(4f, 2f, 4f), true);
                    catcher.AddComponent<BulletCatcher>().splashParticleSystem = catcher.AddComponent<ParticleSystem>();
                    tile.AddComponent<DestroyWhenFarFromPlayer>();
                    break;
                default:
                    var obstacle = Box(tile, part, new Vector3(0f, 3f, 0f), Vector3.one * 2f, true);
                    obstacle.AddComponent<EnemyTileController>();
                    if (part == "Vulture")
                    {
                        var move = obstacle.AddComponent<PingPongMove>();
                        move.pointB = new Vector3(0f, 3.6f, 0f);
                        move.time = 1f;
                    }
                    else if (part == "Tree")
                    {
                        var swing = obstacle.AddComponent<PingPongRotation>();
                        swing.rotationTarget = new Vector3(0f, 0f, 15f);
                        swing.time = 1.5f;
                    }
                    else if (part == "Skull")
                    {
                        obstacle.AddComponent<ChromaticAberrationNearPlayer>();
                    }
                    break;
            }
            return tile;
        }
    }
}
