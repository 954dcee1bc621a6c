/*
 * Runs one round of a falling-object game in Unity. Start reads saved settings from PlayerPrefs,
 * places the HUD against the screen edges and starts two coroutines: Spawn drops objects and
 * power-ups at a rate set by level, and IncreaseDifficulty raises level and the multiplier every
 * ten seconds. The class exposes public static fields (score, lives, the stat counters and the
 * should* flags), and Update acts on the flags once per frame. When lives reach zero, Update shows
 * the game-over panel once, saving bests and totals before GiveCoins counts coins up. One continue
 * through ActivateFourMoreLives restarts the loops with four lives, and the *Paid fields limit the
 * second payout to the new part of the run.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour {

	/// <summary>
	/// Decreases each FixedUpdate and is clamped at zero in UpdateText.
	/// </summary>
	public float timeLeft;
	private static TextMesh continueText;
	public TextMesh timerText;
	public TextMesh scoreText;
	public TextMesh livesText;
	public GameObject multiplerText;
	public GameObject ball;
	public GameObject destroyPower;
	public GameObject timePower;
	public GameObject lifePower;
	public GameObject gameOverText;
	public GameObject highScoreText;
	/// <summary>
	/// Half-range for random spawn x and the spawn height above the top edge, both set in
	/// SetObjectPositions.
	/// </summary>
	private float maxWidth;
	private float maxHeight;
	public static int score;
	public static int timeMultiplier;
	/// <summary>
	/// Raised by ShowGameOver and cleared on the next FixedUpdate, so it is true for at most one
	/// fixed step.
	/// </summary>
	public static bool destroyAll;
	/// <summary>
	/// Grows only while the game has started and lives remain. It is rounded for display, bests,
	/// achievements and coin rewards.
	/// </summary>
	private float timeAlive;
	/// <summary>
	/// Rises in step with timeMultiplier. It picks the spawn delay band in Spawn and blocks
	/// power-ups at level 1.
	/// </summary>
	private int level;

	//stats
	public static int bombsDestroyed;
	public static int swansKilled;
	public static int powerupsCollected;


	//pause
	public GameObject dimmer;
	public TextMesh aliveText;
	public TextMesh bombsText;
	public TextMesh swansText;
	public TextMesh powerupsText;

	public TextMesh aliveTextShadow;
	public TextMesh bombsShadow;
	public TextMesh swansShadow;
	public TextMesh powerupsShadow;
	public TextMesh coinsText;
	public TextMesh coinsTextShadow;
	
	public MeshRenderer aliveBest;
	public MeshRenderer bombsBest;
	public MeshRenderer swansBest;
	public MeshRenderer powerupsBest;

	private bool gameStarted = false;
	private bool pauseVisible = false;

	public Sprite lostHeart;
	public Sprite filledHeart;


	public static bool shouldUpdateLives;
	public static bool shouldActivateShield;
	public static bool shouldRestartGame;


	public GameObject fourLives;
	private static TextMesh shieldText;
	public static bool gameOver;
 
	/// <summary>
	/// Static, so the value survives between scenes. Start therefore always sets it again.
	/// </summary>
	public static int lives = 3;

	/// <summary>
	/// Becomes true on the first continue. After that, a game over neither adds to the all-time
	/// totals nor offers another continue.
	/// </summary>
	private bool hasUsedFourLives;
	public GameObject shield;

	private int coins;
	// What the first game over already paid, so that the game over after a continue pays only
	// the rest of the run.
	private int scorePaid;
	private int timePaid;
	private int swansPaid;
	private int bombsPaid;
	private int powerupsPaid;


	// Use this for initialization
	void Start () {

		coins = PlayerPrefs.GetInt("Coins");


		GameObject cont = GameObject.Find("ContinueValue");
		continueText = cont.GetComponent<TextMesh>();

		fourLives.SetActive(false);

		gameStarted = false;
		gameOver = false;

		// A positive stock gives four lives and uses one. The value -5 gives four lives without
		// decrementing. Any other value gives three.
		if(PlayerPrefs.GetInt("StartFourLivesAmount") > 0){
			PlayerPrefs.SetInt("StartFourLivesAmount", PlayerPrefs.GetInt("StartFourLivesAmount") - 1);
			lives = 4;
		}
		else if(PlayerPrefs.GetInt("StartFourLivesAmount") == -5){
			lives = 4;
		}
		else{
			lives = 3;
		}

		UpdateLives();

		GameObject shieldAmount = GameObject.Find("ShieldAmount");
		shieldText = shieldAmount.GetComponent<TextMesh>();
		UpdateShieldValue();

		SetObjectPositions();
		// StartCoroutine runs each coroutine only to its first WaitForSeconds, so the resets below
		// are in place before the first spawn or level-up.
		StartCoroutine("Spawn");
		StartCoroutine("IncreaseDifficulty");
		gameStarted = true;

		score = 0;
		destroyAll = false;
		Pauser.slowed = false;
		Pauser.paused = false;
		timeMultiplier = 1;
		level = 1;

		bombsDestroyed = 0;
		swansKilled = 0;
		powerupsCollected = 0;
		

		// Only sets muted when the pref is 1. It never clears an earlier true.
		if(PlayerPrefs.GetInt("isMuted")==1){
			Pauser.muted = true;
		}

	}

	public static void UpdateShieldValue(){
		shieldText.text = PlayerPrefs.GetInt("ShieldAmount").ToString();
	}

	private void SetObjectPositions(){
		
	
		GameObject HighScoreValue = GameObject.Find("High Score Value");
		HighScoreValue.GetComponent<TextMesh>().text = PlayerPrefs.GetInt("highScore").ToString();

		// ScreenToWorldPoint of the top-right pixel gives the world x and y of the right and top
		// edges. The code mirrors them to get the left edge, so it treats the view as centred on x
		// = 0.
		Vector3 upperCorner = new Vector3 (Screen.width, Screen.height, 0.0f);
		Vector3 targetWidth = Camera.main.ScreenToWorldPoint (upperCorner);
		float ballWidth = ball.renderer.bounds.extents.x;
		float ballHeight = ball.renderer.bounds.extents.y;
		// Subtracting the ball's half-width keeps the whole ball on screen at x = ±maxWidth.
		// Adding its half-height starts it just above the top edge.
		maxWidth = targetWidth.x - ballWidth;
		maxHeight = targetWidth.y + ballHeight;

		Vector3 scorePos = scoreText.transform.position;
		// Places the text 1.5 half-heights below the top edge, so its top sits half a half-height
		// inside the screen.
		scorePos.y = targetWidth.y - scoreText.renderer.bounds.extents.y*1.5f;
		scoreText.transform.position = scorePos;

		GameObject pauseButton = GameObject.Find("Pause");
		Vector3 pausePos = pauseButton.transform.position;
		pausePos.y =  targetWidth.y- pauseButton.renderer.bounds.extents.y*1.5f;
		pausePos.x =  targetWidth.x- pauseButton.renderer.bounds.extents.y*1.5f;
		pauseButton.transform.position = pausePos;

		Vector3 highScorePos = HighScoreValue.transform.position;
		highScorePos.y =  targetWidth.y- HighScoreValue.renderer.bounds.extents.y*5.5f;
		highScorePos.x = -targetWidth.x + pauseButton.renderer.bounds.extents.y;
		HighScoreValue.transform.position = highScorePos;

		UpdateText();
	}

	void FixedUpdate(){
		// Inside FixedUpdate, Time.deltaTime returns the fixed step, so both timers advance by
		// that amount per call.
		timeLeft -= Time.deltaTime;

		if(gameStarted && lives > 0){
			timeAlive += Time.deltaTime;
		}

		UpdateText();

		if(destroyAll){
			ResetDestroy();
		}
	}

	private void ResetDestroy(){
		destroyAll = false;
	}
	
	/// <summary>
	/// The first level-up comes 10 s after start. After that, the cycle of 1 s shown plus 9 s
	/// hidden gives another every 10 s, until lives reach zero. For example, at t = 30 s the level
	/// is 4 and the multiplier is 4x.
	/// </summary>
	IEnumerator IncreaseDifficulty() {
		yield return new WaitForSeconds(10);
		while (lives > 0) {
			timeMultiplier ++;
			level ++;
			ShowMultiplier();
			yield return new WaitForSeconds(1);
			multiplerText.GetComponent<Animator>().SetBool("showMultiplier", false);
			yield return new WaitForSeconds(9);
		}
	}

	private void ShowMultiplier(){
		multiplerText.renderer.enabled = true;
		multiplerText.GetComponent<TextMesh>().text = timeMultiplier + "x";
		multiplerText.GetComponent<Animator>().SetBool("showMultiplier", true);
	}

	/// <summary>
	/// Shows 3, 2, 1 and "Go!", each for 1.7 s (6.8 s in total), then starts the same two loops
	/// that Start does.
	/// </summary>
	IEnumerator CountDown(){

		Animator anim = multiplerText.GetComponent<Animator>();
		TextMesh mesh = multiplerText.GetComponent<TextMesh>();

		for(int i = 3; i >= 0;i--){

			if(i == 0){
				mesh.text = "Go!";
			}
			else{		
				mesh.text = i.ToString();
			}

			anim.SetBool("showMultiplier", true);
			yield return new WaitForSeconds(1.7f);
		}

		anim.SetBool("showMultiplier", false);
		gameStarted = true;
		StartCoroutine("Spawn");		
		StartCoroutine("IncreaseDifficulty");
	}

	private void UpdateText(){
		
		if(timeLeft < 0){
			timeLeft = 0;
		}

		timerText.text = "TIME ALIVE:" + Mathf.RoundToInt(timeAlive);
		
		// Once lives reach zero, the score text stops updating and keeps the last shown value.
		// GiveCoins later parses that frozen text.
		if(lives  <= 0){
			lives = 0;
		}
		else{
			scoreText.text = score.ToString();
		}

		livesText.text = "LIVES:" + lives;
	}

	/// <summary>
	/// Each branch sets only some hearts. It relies on the sprites left by the previous call, so it
	/// expects lives to move by one step at a time or to rise to 3 or 4.
	/// </summary>
	public void UpdateLives(){
		GameObject heart_1 = GameObject.Find("Life_1");
		GameObject heart_2 = GameObject.Find("Life_2");
		GameObject heart_3 = GameObject.Find("Life_3");
		GameObject heart_4 = GameObject.Find("Life_4");


		if(lives == 0){
			heart_1.GetComponent<SpriteRenderer>().sprite = lostHeart;
		}
		else if(lives == 1){
			heart_1.GetComponent<SpriteRenderer>().sprite = filledHeart;
			heart_2.GetComponent<SpriteRenderer>().sprite = lostHeart;
		}
		else if(lives == 2){
			heart_2.GetComponent<SpriteRenderer>().sprite = filledHeart;
			heart_3.GetComponent<SpriteRenderer>().sprite = lostHeart;
		}
		else if(lives == 3){
			heart_1.GetComponent<SpriteRenderer>().sprite = filledHeart;
			heart_2.GetComponent<SpriteRenderer>().sprite = filledHeart;
			heart_3.GetComponent<SpriteRenderer>().sprite = filledHeart;
			heart_4.GetComponent<SpriteRenderer>().sprite = lostHeart;
		}
		else if(lives == 4){
			heart_1.GetComponent<SpriteRenderer>().sprite = filledHeart;
			heart_2.GetComponent<SpriteRenderer>().sprite = filledHeart;
			heart_3.GetComponent<SpriteRenderer>().sprite = filledHeart;
			heart_4.GetComponent<SpriteRenderer>().sprite = filledHeart;
		}
	}

	/// <summary>
	/// Runs until lives reach zero. Each pass may first drop a power-up and wait 0.7 s, then always
	/// drops one ball at a fresh random x.
	/// </summary>
	IEnumerator Spawn () {
		yield return new WaitForSeconds (1);
		while(lives > 0){
			Vector3 spawnPosition = new Vector3 (Random.Range(-maxWidth, maxWidth), maxHeight, 0.0f);
			Quaternion spawnRotation = Quaternion.identity;

			if(TryForPowerUp()){
				Vector3 powerspawnPosition = new Vector3 (Random.Range(-maxWidth, maxWidth), maxHeight, 0.0f);
				Instantiate(GetRandomPowerup(), powerspawnPosition, spawnRotation);
				yield return new WaitForSeconds (0.7f);
			}
			Instantiate (ball, spawnPosition, spawnRotation);

			// Slow motion keeps the slowest delay band at any level. Otherwise, levels 2–3 wait
			// 0.5–1.5 s, levels 4–5 wait 0.2–0.7 s, and level 6 on waits 0.1–0.4 s.
			if(Pauser.slowed){
				yield return new WaitForSeconds (Random.Range(1.0f,2.0f));
			}
			else if(level == 1){
				yield return new WaitForSeconds (Random.Range(1.0f,2.0f));
			}	
			else if(level == 2 || level == 3){
				yield return new WaitForSeconds (Random.Range(0.5f,1.5f));
			}
			else if(level == 4 || level == 5){
				yield return new WaitForSeconds (Random.Range(0.2f,0.7f));
			}
			else{
				yield return new WaitForSeconds (Random.Range(0.1f,0.4f));
			}
		}
	}
	
	private bool TryForPowerUp(){
		if(level == 1){
			return false;
		}

		// The integer overload excludes the upper bound, so the roll is 1 to 10.
		int powerUpChance = Random.Range(1, 11);

		// Each recognised setting accepts a run of rolls starting at 2. For example, 30 accepts
		// rolls 2, 3 and 4, so 3 in 10 passes succeed. Any value not listed always returns false.
		int powerupPercentage = PlayerPrefs.GetInt("PowerupPercentage");
		if(powerupPercentage == 10){
			if(powerUpChance == 2){
				return true;
			}
		}
		else if(powerupPercentage == 20){
			if(powerUpChance == 2){
				return true;
			}
			else if(powerUpChance == 3){
				return true;
			}
		}
		else if(powerupPercentage == 30){
			if(powerUpChance == 2){
				return true;
			}
			else if(powerUpChance == 3){
				return true;
			}
			else if(powerUpChance == 4){
				return true;
			}
		}
		else if(powerupPercentage == 40){
			if(powerUpChance == 2){
				return true;
			}
			else if(powerUpChance == 3){
				return true;
			}
			else if(powerUpChance == 4){
				return true;
			}
			else if(powerUpChance == 5){
				return true;
			}
		}
		else if(powerupPercentage == 50){
			if(powerUpChance == 2){
				return true;
			}
			else if(powerUpChance == 3){
				return true;
			}
			else if(powerUpChance == 4){
				return true;
			}
			else if(powerUpChance == 5){
				return true;
			}
			else if(powerUpChance == 6){
				return true;
			}
		}
		else if(powerupPercentage == 90){
			// Accepts rolls 2 through 10, nine of the ten values.
			if(!(powerUpChance == 1 || powerUpChance == 11)){
				return true;
			}
		}
		return false;
	}

	private GameObject GetRandomPowerup(){
		// Picks 1, 2 or 3. A 1 always gives destroy. A 2 prefers a life, then time. A 3 prefers
		// time, then a life. A life is offered only below three lives and time only when not
		// already slowed, with destroy as the fallback.
		int randomPowerup = Random.Range(1,4);

		if(randomPowerup == 1){
			return destroyPower;
		}
		else if(randomPowerup == 2){
			if(lives < 3){
				return lifePower;
			}
			else if(!Pauser.slowed){
				return timePower;
			}
			else{
				return destroyPower;
			}
		}
		else if(randomPowerup == 3){
			if(!Pauser.slowed){
				return timePower;
			}
			else if(lives < 3){
				return lifePower;
			}
			else{
				return destroyPower;
			}
		}

		if(lives < 3){
			return lifePower;
		}
		else if(!Pauser.slowed){
			return timePower;
		}
		else{
			return destroyPower;
		}
	}

	/// <summary>
	/// Each flag is cleared before its action runs, so one request triggers exactly one call.
	/// </summary>
	void Update(){
		if(shouldUpdateLives){
			shouldUpdateLives = false;
			UpdateLives();
		}
		if(shouldRestartGame){
			shouldRestartGame = false;
			RestartGame();
		}

		if(shouldActivateShield){
			shouldActivateShield = false;
			ActivateShield();
		}


		// pauseVisible keeps ShowGameOver or ShowPauseMenu from running again every frame. It is
		// cleared once the game is unpaused with lives left, which allows a later game over to
		// show the panel again.
		if(Pauser.paused || lives <= 0){
			if(!pauseVisible){
				if(lives <= 0){
					ShowGameOver();
				}
				else{
					ShowPauseMenu();
				}
			}
		}
		else{
			pauseVisible = false;
			dimmer.SetActive(false);
		}
	}

	private void ShowPauseMenu(){
		pauseVisible = true;
		// Counts every opening of the panel, game over included. On the third, if NoAds is 0, the
		// count resets and an ad is shown.
		PlayerPrefs.SetInt("adCount", PlayerPrefs.GetInt("adCount") + 1);
		if(PlayerPrefs.GetInt("adCount") >= 3 && PlayerPrefs.GetInt("NoAds")== 0){
			PlayerPrefs.SetInt("adCount", 0);
			AdBuddizBinding.ShowAd();
		}

		dimmer.SetActive(true);

		coinsText.text = coins.ToString();
		coinsTextShadow.text = coinsText.text;
		aliveText.text = "Alive:" + Mathf.RoundToInt(timeAlive) +"s";
		aliveTextShadow.text = aliveText.text;
		bombsText.text = "Bombs:" + bombsDestroyed;
		bombsShadow.text = bombsText.text;
		swansText.text = "Swans:" + swansKilled;
		swansShadow.text = swansText.text;
		
		powerupsText.text = "Powerups:" + powerupsCollected;
		powerupsShadow.text = powerupsText.text;


	}

	private void CheckForAchievements(){
		// Checks are cumulative. For example, a score of 2500 reports both the 1000 and 2000
		// achievements at 100%.
		if(score >= 1000){
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_SCORE_1000", 100f, success => {});			
		}

		if(score >= 2000){
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_SCORE_2000", 100f, success => {});			
		}
		if(score >= 5000){
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_SCORE_5000", 100f, success => {});			
		}

		if(Mathf.RoundToInt(timeAlive)  >= 60){
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_ALIVE_60", 100.0f, success => {});

		}
		if(Mathf.RoundToInt(timeAlive)  >= 120){
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_ALIVE_120", 100.0f, success => {});
		}
		if(Mathf.RoundToInt(timeAlive)  >= 180){
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_ALIVE_180", 100.0f, success => {});
		}
		if(Mathf.RoundToInt(timeAlive)  >= 240){
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_ALIVE_240", 100.0f, success => {});
		}
		if(Mathf.RoundToInt(timeAlive)  >= 300){
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_ALIVE_300", 100.0f, success => {});
		}
	}

	private void ShowGameOver(){
		gameOver = true;
		destroyAll = true;

		CheckForAchievements();
		// Each best is compared with and stored against the whole run, so after a continue the
		// earlier part still counts.
		if(score > PlayerPrefs.GetInt("highScore")){
			PlayerPrefs.SetInt("highScore", score);
			highScoreText.SetActive(true);
			Social.ReportScore(score, "YOUR_LEADERBOARD_ID_HIGH_SCORE", success => {
				Debug.Log("reportscore: "+ success.ToString());
			});
						
		}

		if(Mathf.RoundToInt(timeAlive) > PlayerPrefs.GetInt("timeAlive")){
			PlayerPrefs.SetInt("timeAlive", Mathf.RoundToInt(timeAlive));
			aliveBest.enabled = true;
			Social.ReportScore(Mathf.RoundToInt(timeAlive), "YOUR_LEADERBOARD_ID_TIME_ALIVE", success => {
			});
		}
		if(bombsDestroyed > PlayerPrefs.GetInt("bombsDestroyed")){
			PlayerPrefs.SetInt("bombsDestroyed", bombsDestroyed);
			bombsBest.enabled = true;
			Social.ReportScore(bombsDestroyed, "YOUR_LEADERBOARD_ID_BOMBS", success => {
			});
		}
		if(swansKilled > PlayerPrefs.GetInt("swansKilled")){
			PlayerPrefs.SetInt("swansKilled", swansKilled);
			swansBest.enabled = true;
			Social.ReportScore(swansKilled, "YOUR_LEADERBOARD_ID_SWANS", success => {
				Debug.Log("reportswans: "+ success.ToString());
			});
		}
		if(powerupsCollected > PlayerPrefs.GetInt("powerupsCollected")){
			PlayerPrefs.SetInt("powerupsCollected", powerupsCollected);
			powerupsBest.enabled = true;
			Social.ReportScore(powerupsCollected, "YOUR_LEADERBOARD_ID_POWERUPS", success => {
			});
		}

		// The all-time totals and the continue offer happen only on the first game over. The shown
		// continue count comes from TryAgainAmount.
		if(!hasUsedFourLives){
			PlayerPrefs.SetInt("AllTimeAlive", PlayerPrefs.GetInt("AllTimeAlive")+ Mathf.RoundToInt(timeAlive));
			PlayerPrefs.SetInt("AllBombsDestroyed", PlayerPrefs.GetInt("AllBombsDestroyed")+ bombsDestroyed);
			PlayerPrefs.SetInt("AllSwansKilled", PlayerPrefs.GetInt("AllSwansKilled")+ swansKilled);
			PlayerPrefs.SetInt("AllPowerupsCollected", PlayerPrefs.GetInt("AllPowerupsCollected")+ powerupsCollected);

			fourLives.SetActive(true);
			continueText.text = PlayerPrefs.GetInt("TryAgainAmount").ToString();
		}

		

		// ShowPauseMenu sets pauseVisible and fills the stat texts, which the Grow animations in
		// GiveCoins then enlarge.
		ShowPauseMenu();
		GameObject dimmerTexts = GameObject.Find("DimmerTexts");

		gameOverText.SetActive(true);
		Vector3 gameOverPos = dimmerTexts.transform.position;
		dimmerTexts.transform.position = gameOverPos;

		
		StartCoroutine(GiveCoins());

	}
	/// <summary>
	/// Each reward is the run's current value minus what was already paid. For example, a frozen
	/// score of 1234 gives 123 and 65.4 s alive gives 65. After a continue, only the gain since the
	/// first payout counts.
	/// </summary>
	IEnumerator GiveCoins(){
		yield return new WaitForSeconds(0.5f);

		int scoreVal = int.Parse(scoreText.text);
		score = scoreVal;
		int scoreReward = scoreVal/10 - scorePaid;
		int timeReward = Mathf.RoundToInt(timeAlive) - timePaid;
		int swanReward = swansKilled - swansPaid;
		int bombsReward = bombsDestroyed - bombsPaid;
		int powerupsReward = powerupsCollected - powerupsPaid;
		scorePaid += scoreReward;
		timePaid += timeReward;
		swansPaid += swanReward;
		bombsPaid += bombsReward;
		powerupsPaid += powerupsReward;
		int total = scoreReward + timeReward + swanReward + bombsReward + powerupsReward;
		
		// The whole total is saved at once, before the counting animation, so leaving early does
		// not lose coins. The coins field only drives the on-screen count.
		PlayerPrefs.SetInt("Coins", coins + total);

		if(PlayerPrefs.GetInt("Coins") > 10000){
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_COINS_10000", 100f, success => {});			
		}
		if(PlayerPrefs.GetInt("Coins") > 20000){
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_COINS_20000", 100f, success => {});			
		}
		if(PlayerPrefs.GetInt("Coins") > 100000){
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_COINS_100000", 100f, success => {});			
		}

		// Loops the clip during the count-up. Setting loop back to false at the end lets the
		// current play finish and stop.
		audio.loop = true;
		audio.Play();

		if(!hasUsedFourLives){

		// One coin per 0.05 s. When the reward is 5 or less, an extra 1 s pause keeps the grow
		// animation visible. For example, 3 coins take 0.15 s plus 1 s.
		for(int i = 0; i < scoreReward; i++){

				if(i == 0){
					scoreText.GetComponent<Animator>().SetBool("GrowBig", true);
				}
				coins++;
				coinsText.text = coins.ToString();

				coinsTextShadow.text = coinsText.text;
				yield return new WaitForSeconds(0.05f);
				if(i == scoreReward -1 ){
					if(scoreReward <= 5){
						yield return new WaitForSeconds(1.0f);
					}
					scoreText.GetComponent<Animator>().SetBool("GrowBig", false);
				}
			}
		}

		for(int i = 0; i < timeReward; i++){			
			if(i == 0){
				aliveText.GetComponent<Animator>().SetBool("Grow", true);			
			}
			coins++;

			coinsText.text = coins.ToString();

			coinsTextShadow.text = coinsText.text;
			yield return new WaitForSeconds(0.05f);
			if(i == timeReward -1 ){
				if(timeReward <= 5){
					yield return new WaitForSeconds(1.0f);
				}
				aliveText.GetComponent<Animator>().SetBool("Grow", false);
			}
		}

		for(int i = 0; i < bombsReward; i++){			
			if(i == 0){
				bombsText.GetComponent<Animator>().SetBool("Grow", true);
			}
			coins++;

			coinsText.text = coins.ToString();

			coinsTextShadow.text = coinsText.text;
			yield return new WaitForSeconds(0.05f);
			if(i == bombsReward -1 ){
				if(bombsReward <= 5){
					yield return new WaitForSeconds(1.0f);
				}
				bombsText.GetComponent<Animator>().SetBool("Grow", false);
			}
		}

		for(int i = 0; i < swanReward; i++){		
			if(i == 0){
				swansText.GetComponent<Animator>().SetBool("Grow", true);
			}
			coins++;
			coinsText.text = coins.ToString();

			coinsTextShadow.text = coinsText.text;
			yield return new WaitForSeconds(0.05f);
			if(i == swanReward -1 ){
				if(swanReward <= 5){
					yield return new WaitForSeconds(1.0f);
				}
				swansText.GetComponent<Animator>().SetBool("Grow", false);
			}
		}

		for(int i = 0; i < powerupsReward; i++){		
			if(i == 0){
				powerupsText.GetComponent<Animator>().SetBool("Grow", true);
			}
			coins++;
			coinsText.text = coins.ToString();

			coinsTextShadow.text = coinsText.text;
			yield return new WaitForSeconds(0.05f);
			if(i == powerupsReward -1 ){
				if(powerupsReward <= 5){
					yield return new WaitForSeconds(1.0f);
				}
				powerupsText.GetComponent<Animator>().SetBool("Grow", false);
			}
		}
		audio.loop = false;

	}

	/// <summary>
	/// Scales the shield in x so its half-width equals the right edge's world x, making it span the
	/// screen. For example, an extent of 2 at scale 1 with an edge at 3 gives scale 1.5.
	/// </summary>
	private void ActivateShield(){
		shield.SetActive(true);
		Vector3 upperCorner = new Vector3 (Screen.width, Screen.height, 0.0f);
		Vector3 upperRightCorner = Camera.main.ScreenToWorldPoint (upperCorner);
		float targetWidth = upperRightCorner.x;
		float extentsWidth= shield.renderer.bounds.extents.x;
		Vector3 shieldScale = shield.transform.localScale;
		shieldScale.x = targetWidth * shieldScale.x / extentsWidth;
		shield.transform.localScale = shieldScale;

		// Restarting the timer means a second pickup gets a full fresh duration instead of being
		// cut short by the first timer.
		StopCoroutine("UseShield");
		StartCoroutine("UseShield");
	}

	private IEnumerator UseShield(){
		// GetFloat returns 0 for an unset key, so without a saved duration the shield hides almost
		// at once.
		float duration = PlayerPrefs.GetFloat("ShieldDuration");
		yield return new WaitForSeconds(duration);
		shield.SetActive(false);
	}

	private void RestartGame(){
		// The last game's loops may still be waiting out a pause, and would run beside the new ones.
		StopCoroutine("Spawn");
		StopCoroutine("IncreaseDifficulty");
		StartCoroutine("Spawn");
		StartCoroutine("IncreaseDifficulty");
		gameOverText.SetActive(false);
		highScoreText.SetActive(false);
		fourLives.SetActive(false);		
		// Marks the continue as used. Update later clears pauseVisible and the dimmer once lives
		// are positive and the game is not paused.
		hasUsedFourLives = true;
		gameOver = false;
		UpdateLives();	
	}

	/// <summary>
	/// Static, so code without an instance can grant the continue. The restart itself runs on the
	/// next Update.
	/// </summary>
	public static void ActivateFourMoreLives(){
		lives = 4;
		shouldRestartGame = true;
	}

}
