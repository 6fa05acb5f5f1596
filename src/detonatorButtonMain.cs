/*
 * Runs the player's side of a turn-based grid game and the enemy's replies. Keypad input fills
 * x_value and y_value, and SendFinalCoordinates stores up to five distinct cell keys per turn. The
 * fifth key locks the keypad and starts Initialize, which drives two pulleys to each cell and
 * stamps a hit or miss marker. EndOfTurn then scores the hits, records them against the enemy and
 * hands off to EnemyEndOfTurn, which lowers the player's count and reopens the keypad or starts a
 * phone call. Update moves the pulleys each frame while moving is true, so the coroutines only set
 * targets and timings.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class detonatorButtonMain : MonoBehaviour
{
	public phoneManager phonescript;
	public CameraPanner panner;
	public detonationHost detonation;
	public detonatorButton[] detonatorbuttons;
	public cursorManager cursormanager;

	public TMP_Text text_x;
	public TMP_Text text_y;

	public int x_value;
	public int y_value;

	/// <summary>
	/// Cell keys are y_value followed by x_value as strings, so letter c (3) and number 7 give
	/// "37".
	/// </summary>
	public List<string> detonatedBuildingsList_player = new List<string>();
	public List<string> detonatedBuildingsList_enemy = new List<string>();

	public List<string> availableBuildingsList_player = new List<string>();
	public List<string> availableBuildingsList_enemy = new List<string>();

	public List<string> availableSelectionEnemy = new List<string>();
	public List<string> buildingsToDetonate = new List<string>();

  public buildingBranch[] playerBuildingBranchArray;

	public GameObject[] posArray_x;
	public GameObject[] posArray_y;
	public GameObject[] marks;
	public int stamperIndex;

	public int index;
	public int[] finalArray_x;
	public int[] finalArray_y;
	public string[] groupArray;
	public string[] groupArray_enemy;

	public AudioSource speaker_phonering;
	public AudioSource speaker_confirmation;
	public AudioSource speaker_error;
	public AudioSource speaker_motorX;
	public AudioSource speaker_motorY;
	public AudioSource speaker_stopper;
	public AudioSource speaker_stamper;
	public AudioSource speaker_interference;
	public AudioSource speaker_explosion;

	public AudioClip[] sound_explosions;

	public bool moving;

	public GameObject pulley_x;
	public GameObject pulley_y;
	public float duration;
	public float duration2;
	public float elapsed_x;
	public float elapsed_y;
	/// <summary>
	/// Counts completed player turns; EndOfTurn increments it before the enemy reply, so the first
	/// reply sees 1.
	/// </summary>
	public int turnIndex;

	public Vector3 x_current;
	public Vector3 x_next;
	public Vector3 y_current;
	public Vector3 y_next;

	public int numberOfBuildingsHit;
	public int buildingsLeft_player;
	public int buildingsLeft_enemy;

	public TMP_Text text_turn;
	public TMP_Text text_buildingsleft;

	public bool playerwon;

	public GameObject markerOriginal_hit;
	public GameObject markerOriginal_miss;
	public GameObject pos_markerSpawn;

	void Start()
	{
		// ClearArray needs groupArray_enemy, finalArray_x and finalArray_y to be at least as long
		// as groupArray, and GenerateList numbers the enemy selection list before any turn starts.
		ClearArray();
		GenerateList();
		text_x.text = "";
		text_y.text = "";
		buildingsLeft_enemy = 25;
		buildingsLeft_player = 25;
	}

	void Update()
    {
		Movement_X();
		Movement_Y();
    }

	/// <summary>
	/// Stores the current cell in slot index and shows its mark. The fifth stored shot disables
	/// every keypad button, hides the cursor and starts the firing sequence. Callers must keep
	/// index below 5, as SendFinalCoordinates does.
	/// </summary>
	public void AddToArray()
    {
		marks[index].SetActive(true);
		finalArray_x[index] = x_value;
		finalArray_y[index] = y_value;
		groupArray[index] = y_value.ToString() + x_value.ToString();

		index += 1;
        if (index == 5)
        {
			foreach (detonatorButton button in detonatorbuttons)
            {
				button.interactionAllowed = false;
            }
			cursormanager.SetCursor(false);
			stamperIndex = 0;
			StartCoroutine(Initialize());
        }
	}

	/// <summary>
	/// For "player", moves this turn's keys into the enemy's detonated list and out of its
	/// available list, so they cannot score again and SendFinalCoordinates rejects them later. Any
	/// other type does nothing.
	/// </summary>
	public void AddDetonatedBuildings(string type)
    {
		switch (type)
        {
			case "player":
				for (int a = 0; a < groupArray.Length; a++)
				{
					detonatedBuildingsList_enemy.Add(groupArray[a]);
					availableBuildingsList_enemy.Remove(groupArray[a]);
				}
				break;
        }
    }

	/// <summary>
	/// Rejects, with the error sound, a cell already chosen this turn or already fired on in an
	/// earlier turn; otherwise it stores the cell and plays the confirmation, unless five shots are
	/// already stored.
	/// </summary>
	public void SendFinalCoordinates()
	{
		for (int p = 0; p < groupArray.Length; p++)
		{
			if (y_value.ToString() + x_value.ToString() == groupArray[p])
            {
				speaker_error.Play();
				return;
			}
		}

		for (int p = 0; p < detonatedBuildingsList_enemy.Count; p++)
		{
			if (y_value.ToString() + x_value.ToString() == detonatedBuildingsList_enemy[p])
			{
				speaker_error.Play();
				return;
			}
		}

		if (index != 5)
        {
			AddToArray();
			speaker_confirmation.Play();
		}
	}

	/// <summary>
	/// Resets the per-turn state: blank keys, zero coordinates, hidden marks with their text reset,
	/// and zeroed counters. EndOfTurn calls it only after AddDetonatedBuildings, because it wipes
	/// groupArray.
	/// </summary>
	public void ClearArray()
    {
		for (int a = 0; a < groupArray.Length; a++)
        {
			groupArray[a] = "";
			groupArray_enemy[a] = "";
			finalArray_x[a] = 0;
			finalArray_y[a] = 0;
        }
		for (int b = 0; b < marks.Length; b++)
        {
			marks[b].SetActive(false);
			marks[b].GetComponent<TMP_Text>().text = "i";
		}
		index = 0;
		stamperIndex = 0;
		numberOfBuildingsHit = 0;
	}

	/// <summary>
	/// Waits one frame. Then, for each stored shot, it sets the pulley targets from posArray_x,
	/// lets Update move the pulleys for duration seconds with motor sounds, stops them, and after
	/// 0.1 s stamps the marker for shot stamperIndex.
	/// </summary>
	IEnumerator Initialize()
    {
		yield return null;
		for (int i = 0; i < finalArray_x.Length; i++)
		{
			x_current = pulley_x.transform.localPosition;
			y_current = pulley_y.transform.localPosition;
			x_value = finalArray_x[i];
			y_value = finalArray_y[i];
			y_next = posArray_x[x_value].transform.localPosition;
			x_next = posArray_x[y_value].transform.localPosition;

			elapsed_x = 0f;
			elapsed_y = 0f;
			moving = true;
			speaker_motorX.Play();
			speaker_motorY.Play();
			yield return new WaitForSeconds(duration);
			speaker_motorY.Stop();
			speaker_stopper.Play();
			speaker_motorX.Stop();
			speaker_stopper.Play();
			moving = false;
			yield return new WaitForSeconds(0.1f);

			speaker_stamper.Play();
			StampMarker();
			stamperIndex += 1;
			yield return new WaitForSeconds(0.1f);
		}

		StartCoroutine(EndOfTurn());
	}

	/// <summary>
	/// Sends the pulleys home, pans the camera to "outside" and plays an explosion only if at least
	/// one shot hit. The score must be read from numberOfBuildingsHit before ClearArray resets it.
	/// </summary>
	IEnumerator EndOfTurn()
	{
		StartCoroutine(ReturnHome());
		yield return new WaitForSeconds(1.3f);

		panner.StartPan("outside");
		yield return new WaitForSeconds(1f);
		speaker_interference.Play();
		yield return new WaitForSeconds(2f);
		if (numberOfBuildingsHit != 0)
		{
			speaker_explosion.PlayOneShot(sound_explosions[Random.Range(0, sound_explosions.Length)]);
		}
		yield return new WaitForSeconds(2f);
		buildingsLeft_enemy -= numberOfBuildingsHit;
		text_turn.text = "enemy turn\nbuildings:";
		text_buildingsleft.text = buildingsLeft_enemy.ToString();

		AddDetonatedBuildings("player");
		ClearArray();
		turnIndex += 1;

		yield return new WaitForSeconds(2f);
		if (buildingsLeft_enemy != 0)
		{
			EnemyTurn_New();
		}
		else
        {
			text_turn.text = "game over\nbuildings:";
			playerwon = true;
			StartCoroutine(PhoneCall2());
		}
	}

	/// <summary>
	/// Takes the enemy's hit count for this reply from the length of one of detonation's arrays.
	/// Turn 2 always passes 0, and a turnIndex outside 1 to 6 starts no reply.
	/// </summary>
	public void EnemyTurn_New()
    {
		switch (turnIndex)
        {
			case 1:
				StartCoroutine(EnemyEndOfTurn(detonation.detonationArray_1.Length));
				break;
			case 2:
				StartCoroutine(EnemyEndOfTurn(0));
				break;
			case 3:
				StartCoroutine(EnemyEndOfTurn(detonation.detonationArray_2.Length));
				break;
			case 4:
				StartCoroutine(EnemyEndOfTurn(detonation.detonationArray_3.Length));
				break;
			case 5:
				StartCoroutine(EnemyEndOfTurn(detonation.detonationArray_4.Length));
				break;
			case 6:
				StartCoroutine(EnemyEndOfTurn(detonation.detonationArray_5.Length));
				break;
		}
    }

	/// <summary>
	/// Shows one mark per enemy shot at random 0.5 to 2 s intervals and calls
	/// detonation.RemoteDetonate when buildingsHit is non-zero. It then waits buildingsHit + 2
	/// seconds (3 hits wait 5 s) before lowering the player's count.
	/// </summary>
	IEnumerator EnemyEndOfTurn(int buildingsHit)
    {
		for (int i = 0; i < groupArray_enemy.Length; i++)
        {
			yield return new WaitForSeconds(Random.Range(0.5f, 2f));
			marks[i].SetActive(true);
		}
		yield return new WaitForSeconds(1f);
		speaker_interference.Play();
		yield return new WaitForSeconds(1f);

		if (buildingsHit != 0)
		{
			detonation.RemoteDetonate();
		}
		yield return new WaitForSeconds(buildingsHit + 2);
		buildingsLeft_player -= buildingsHit;
		text_turn.text = "player turn\nbuildings:";
		text_buildingsleft.text = buildingsLeft_player.ToString();
		ClearArray();

		if (buildingsLeft_player != 0)
		{
			switch (turnIndex)
			{
				case 0:
					StartCoroutine(NewTurn());
					break;
				case 1:
					StartCoroutine(NewTurn());
					break;
				// After the no-hit reply on turn 2 the player gets a phone call; the keypad is
				// reopened here because PhoneCall, unlike NewTurn, does not reopen it.
				case 2:
					StartCoroutine(PhoneCall());
					foreach (detonatorButton button in detonatorbuttons)
					{
						button.interactionAllowed = true;
					}
					break;
				case 3:
					StartCoroutine(NewTurn());
					break;
				case 4:
					StartCoroutine(NewTurn());
					break;
				case 5:
					StartCoroutine(NewTurn());
					break;
				case 6:
					StartCoroutine(NewTurn());
					break;
			}
		}
		else
        {
			text_turn.text = "game over\nbuildings:";
			playerwon = false;
			StartCoroutine(PhoneCall2());
		}
	}

	public IEnumerator NewTurn()
    {
		panner.StartPan("detonator");
		yield return new WaitForSeconds(1f);
		cursormanager.SetCursor(true);
		foreach (detonatorButton button in detonatorbuttons)
		{
			button.interactionAllowed = true;
		}
	}

	public IEnumerator PhoneCall()
	{
		panner.StartPan("detonator");
		yield return new WaitForSeconds(1f);
		cursormanager.SetCursor(true);
		yield return new WaitForSeconds(0.8f);
		speaker_phonering.Play();
		yield return new WaitForSeconds(2f);
		panner.StartPan("phone");
		phonescript.interactionAllowed = true;
	}

	/// <summary>
	/// Ends the game for either result, with playerwon already set by the caller: after the ring it
	/// pans to the phone and, 1.5 s later, enables the cursor and the phone.
	/// </summary>
	public IEnumerator PhoneCall2()
	{
		yield return new WaitForSeconds(0.8f);
		speaker_phonering.Play();
		yield return new WaitForSeconds(2f);
		panner.StartPan("phone");
		yield return new WaitForSeconds(1.5f);
		cursormanager.SetCursor(true);
		phonescript.interactionAllowed = true;
	}

    /// <summary>
    /// Picks five distinct random cells by removing each pick from availableSelectionEnemy, so that
    /// list needs at least five entries. It then counts how many picks are among the player's
    /// available buildings and passes the count to EnemyTurn_coroutine.
    /// </summary>
    public void EnemyTurn()
	{
		buildingsToDetonate.Clear();
		int buildingsHit = 0;

		//random group
		for (int i = 0; i < 5; i++)
        {
			groupArray_enemy[i] = availableSelectionEnemy[Random.Range(0, availableSelectionEnemy.Count)];
			availableSelectionEnemy.Remove(groupArray_enemy[i]);
		}

		//check for building hits
		for (int i = 0; i < 5; i++)
		{
			foreach (string building in availableBuildingsList_player)
			{
				if (groupArray_enemy[i] == building)
				{
					buildingsHit += 1;
					buildingsToDetonate.Add(building);
				}
			}
		}

		StartCoroutine(EnemyTurn_coroutine(buildingsHit));
	}

	/// <summary>
	/// Reveals the enemy marks, plays the error sound on any hit and hides each player building
	/// whose group string matches a pick. It then updates the count and reopens the keypad the same
	/// way NewTurn does.
	/// </summary>
	IEnumerator EnemyTurn_coroutine(int buildingsHit)
    {
		for (int i = 0; i < groupArray_enemy.Length; i++)
        {
			yield return new WaitForSeconds(Random.Range(0.5f, 2f));
			marks[i].SetActive(true);
		}
		yield return new WaitForSeconds(2f);
		speaker_interference.Play();
		yield return new WaitForSeconds(1f);

		if (buildingsHit != 0)
		{
			speaker_error.Play();
		}

		//make buildings disappear
		for (int z = 0; z < groupArray_enemy.Length; z++)
		{
			foreach (buildingBranch building in playerBuildingBranchArray)
			{
				if (groupArray_enemy[z] == building.group.ToString())
				{
					building.gameObject.SetActive(false);
				}
			}
		}

		yield return new WaitForSeconds(1f);
		buildingsLeft_player -= buildingsHit;
		text_turn.text = "player turn\nbuildings:";
		text_buildingsleft.text = buildingsLeft_player.ToString();
		ClearArray();
		yield return new WaitForSeconds(1f);
		panner.StartPan("detonator");
		yield return new WaitForSeconds(1f);
		cursormanager.SetCursor(true);
		foreach (detonatorButton button in detonatorbuttons)
		{
			button.interactionAllowed = true;
		}
	}

	/// <summary>
	/// Checks shot stamperIndex against the enemy's available buildings. A match counts a hit and
	/// spawns one hit marker, and the return keeps the miss marker from also spawning.
	/// </summary>
	void StampMarker()
	{
		foreach (string building in availableBuildingsList_enemy)
		{
			if (groupArray[stamperIndex] == building)
			{
				numberOfBuildingsHit += 1;

				GameObject spawnedMarker_hit = Instantiate(markerOriginal_hit);
				spawnedMarker_hit.transform.position = pos_markerSpawn.transform.position;
				return;
			}
		}

		GameObject spawnedMarker_miss = Instantiate(markerOriginal_miss);
		spawnedMarker_miss.transform.position = pos_markerSpawn.transform.position;

	}

	/// <summary>
	/// Moves the pulleys to the targets for x_value 1 and y_value 10 the same way as one shot,
	/// which overwrites the last entered coordinate.
	/// </summary>
	IEnumerator ReturnHome()
    {
		x_current = pulley_x.transform.localPosition;
		y_current = pulley_y.transform.localPosition;
		x_value = 1;
		y_value = 10;
		y_next = posArray_x[x_value].transform.localPosition;
		x_next = posArray_x[y_value].transform.localPosition;

		elapsed_x = 0f;
		elapsed_y = 0f;
		moving = true;
		speaker_motorX.Play();
		speaker_motorY.Play();
		yield return new WaitForSeconds(duration);
		speaker_motorY.Stop();
		speaker_stopper.Play();
		speaker_motorX.Stop();
		speaker_stopper.Play();
		moving = false;
	}

    /// <summary>
    /// Moves only pulley_x's local y toward x_next.y. Mathf.Lerp clamps perc at 1, so the pulley
    /// holds its target if moving stays true past duration; Movement_Y does the same for pulley_y's
    /// local x, timed by duration2.
    /// </summary>
    public void Movement_X()
    {
		if (moving)
		{
			elapsed_x += Time.deltaTime;
			float perc = elapsed_x / duration;

			pulley_x.transform.localPosition = new Vector3(pulley_x.transform.localPosition.x, Mathf.Lerp(x_current.y, x_next.y, perc), pulley_x.transform.localPosition.z);
		}
	}

	public void Movement_Y()
    {
		if (moving)
		{
			elapsed_y += Time.deltaTime;
			float perc = elapsed_y / duration2;

			pulley_y.transform.localPosition = new Vector3(Mathf.Lerp(y_current.x, y_next.x, perc), pulley_y.transform.localPosition.y, pulley_y.transform.localPosition.z);
		}
	}

	public void EnterNumber(string nr, int value)
	{
		text_x.text = nr;
		x_value = value;
	}

	/// <summary>
	/// Maps "a" to "j" onto 1 to 10; any other letter is still shown but leaves y_value as it was.
	/// </summary>
	public void EnterLetter(string ltr)
	{
		text_y.text = ltr;
        switch (ltr)
        {
			case "a":
				y_value = 1;
				break;
			case "b":
				y_value = 2;
				break;
			case "c":
				y_value = 3;
				break;
			case "d":
				y_value = 4;
				break;
			case "e":
				y_value = 5;
				break;
			case "f":
				y_value = 6;
				break;
			case "g":
				y_value = 7;
				break;
			case "h":
				y_value = 8;
				break;
			case "i":
				y_value = 9;
				break;
			case "j":
				y_value = 10;
				break;
		}
	}

	/// <summary>
	/// Overwrites each existing entry with its index as a string, so a list of 100 entries becomes
	/// "0" to "99". It never adds entries, so the list length set beforehand fixes the range.
	/// </summary>
	void GenerateList()
    {
		int num = 0;
		for (int i = 0; i < availableSelectionEnemy.Count; i++)
        {
			availableSelectionEnemy[i] = num.ToString();
			num += 1;
		}
    }
}
