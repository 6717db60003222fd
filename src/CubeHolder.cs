/*
 * Lays out an endless zigzag path of tiles for the selected character's biome. Awake loads that
 * biome's tile prefabs, spawns the character and builds 20 tiles, so Start can move the first
 * three from StepQueue to FallDownQueue. MakeTile moves a cursor 4 units along z or x and switches
 * axis when the tilesToTurn countdown reaches zero. It only picks an enemy tile after a friendly
 * one, and FixedUpdate adds 15 more tiles whenever fewer than 15 are waiting. The PlayerOnTile
 * setter tells the TileShake on the old tile and on the new one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class CubeHolder : MonoBehaviour
{
	private Transform boardHolder;

	private Dictionary<string, GameObject> friendlyTilePrefabs;
	private Dictionary<string, GameObject> enemyTilePrefabs;
	private Dictionary<string, GameObject> shooterTilePrefabs;
	private Dictionary<string, GameObject> bulletCatcherTilePrefabs;
	private GameObject neutralTilePrefab;

	[HideInInspector]
	public bool CanFallDown;

	private BaseCharacter currentCharacter;

	private Quaternion q270;
	private Quaternion q180;

	private GameObject playerOnTile;

	/// <summary>
	/// Path cursor, with the countdown to the next turn and the length of the current leg.
	/// </summary>
	private int lastX = 3;
	private int lastZ = -3;
	private bool zChanging = true;
	/// <summary>
	/// With these starting values, calls 1 to 7 step z from -3 to 25; call 8 reaches zero, flips to
	/// x and places its tile at (7, 0, 25).
	/// </summary>
	private int tilesToTurn = 8;
	private int currentPathLength = 8;
	private bool lastTileFriendly = true;

	private int cubeNo;
	public Queue<GameObject> StepQueue;
	public Queue<GameObject> FallDownQueue;

	public GameObject PlayerOnTile
	{
		get { return this.playerOnTile; }
		set
		{
			// The TileShake notifications only happen while CanFallDown is set, but the new tile
			// is always stored.
			if (CanFallDown)
			{
				if (this.playerOnTile != null)
				{
					TileShake currentTileShake = playerOnTile.GetComponent<TileShake>();
					if (currentTileShake != null)
					{
						currentTileShake.PlayerJumpedOff();
					}
				}

				if (value != null)
				{
					TileShake tileShake = value.GetComponent<TileShake>();
					if (tileShake != null)
					{
						tileShake.PlayerJumpedOn();
					}
				}
			}

			this.playerOnTile = value;
		}
	}

	/// <summary>
	/// Unlike the setter, this does not check CanFallDown.
	/// </summary>
	public void PlayerJumpedOver(GameObject tile)
	{
		if (tile != null)
		{
			TileShake tileShake = tile.GetComponent<TileShake>();
			tileShake.ActivateWithoutPlayerJump();
		}
	}

	private void Awake()
	{
		this.q180 = Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f));
		this.q270 = Quaternion.Euler(new Vector3(0.0f, 270.0f, 0.0f));

		this.StepQueue = new Queue<GameObject>();
		this.FallDownQueue = new Queue<GameObject>();
		this.boardHolder = new GameObject("Board").transform;
		this.currentCharacter = BaseCharacter.GetCharacter(SettingsManager.SelectedCharacter);
		this.friendlyTilePrefabs = this.currentCharacter.Biome.LoadFriendlyTilePrefabs();
		this.enemyTilePrefabs = this.currentCharacter.Biome.LoadEnemyTilePrefabs();
		this.neutralTilePrefab = this.currentCharacter.Biome.LoadNeutralTile();
		this.shooterTilePrefabs = this.currentCharacter.Biome.LoadShooterTilePrefabs();
		this.bulletCatcherTilePrefabs = this.currentCharacter.Biome.LoadBulletCatcherTilePrefabs();
		Instantiate(Resources.Load(this.currentCharacter.CharacterPrefab), new Vector3(3.0f, 3.1f, 9.0f), Quaternion.identity);

		for (int i = 0; i < 20; i++)
		{
			this.MakeTile();
		}
	}

	public void MakeTile()
	{
		this.tilesToTurn--;

		// The axis flips before moving, so the tile that ends a countdown is already the first
		// step along the new axis.
		if (this.tilesToTurn == 0)
		{
			this.zChanging = !this.zChanging;
		}

		if (this.zChanging)
		{
			this.lastZ += 4;
		}
		else
		{
			this.lastX += 4;
		}

		bool isFriendly = true;

		// The first five tiles are always friendly, an enemy never follows an enemy, and the tile
		// just before a turn (countdown 1) is always friendly.
		if (cubeNo >= 5 && this.lastTileFriendly && tilesToTurn != 1)
		{
			isFriendly = Random.Range(0.0f, 1.0f) > 0.5f;
		}

		GameObject tileObject;

		if (isFriendly)
		{
			// The first five tiles use the neutral prefab.
			var tilePrefab = this.cubeNo < 5
				? this.neutralTilePrefab
				: this.friendlyTilePrefabs[this.currentCharacter.Biome.GetRandomFriendlyTile()];

			tileObject = Instantiate(tilePrefab, new Vector3(this.lastX, 0.0f, this.lastZ),
				this.zChanging ? this.q180 : this.q270) as GameObject;
			this.lastTileFriendly = true;
		}
		else
		{
			tileObject =
				Instantiate(this.enemyTilePrefabs[this.currentCharacter.Biome.GetRandomEnemyTile()],
						new Vector3(this.lastX, 0.0f, this.lastZ), this.zChanging ? this.q180 : this.q270) as
					GameObject;
			this.lastTileFriendly = false;
		}

		tileObject.transform.parent = this.boardHolder;
		this.StepQueue.Enqueue(tileObject);

		// cubeNo counts every tile placed and drives both the neutral start and the shooter
		// threshold.
		this.cubeNo++;

		if (this.tilesToTurn == 0)
		{
			// After tile 50, each turn has a 39 in 100 chance (values 61 to 99) of a shooter and
			// bullet catcher. Both sit one row (4 units) to the side of the leg just finished,
			// 4*currentPathLength+8 units apart; for a leg length of 5 that is 28 units.
			if (this.cubeNo > 50 && Random.Range(0, 100) > 60)
			{
				Instantiate(this.shooterTilePrefabs[this.currentCharacter.Biome.GetRandomShooterTile()],
					new Vector3(
						this.zChanging ? this.lastX + 4 : this.lastX - 4,
						0.0f,
						this.zChanging ? this.lastZ - 4 : this.lastZ + 4),
					this.zChanging ? this.q270 : this.q180
				);
				Instantiate(this.bulletCatcherTilePrefabs[this.currentCharacter.Biome.GetRandomBulletCatcherTile()],
					new Vector3(
						this.zChanging ? this.lastX - 4 - 4 * this.currentPathLength : this.lastX - 4,
						0.0f,
						this.zChanging ? this.lastZ - 4 : this.lastZ - 4 * this.currentPathLength - 4),
					this.zChanging ? this.q180 : this.q270
				);
			}

			// The next leg is 3 to 9 tiles long, because the integer upper bound is exclusive;
			// currentPathLength keeps that length for the next turn's shooter placement.
			this.tilesToTurn = Random.Range(3, 10);
			this.currentPathLength = this.tilesToTurn;
		}
	}

	private void Start()
	{
		// change background color
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().backgroundColor = currentCharacter.Biome.SkyColor;

		//start the cube queue movement
		FallDownQueue.Enqueue(StepQueue.Dequeue());
		// This needs the 20 tiles Awake built, because Awake runs before Start.
		FallDownQueue.Enqueue(StepQueue.Dequeue());
		FallDownQueue.Enqueue(StepQueue.Dequeue());
	}

	private void FixedUpdate()
	{
		if (this.StepQueue.Count < 15)
		{
			for (int i = 0; i < 15; i++)
			{
				this.MakeTile();
			}
		}
	}
}
