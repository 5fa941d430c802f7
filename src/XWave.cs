/*
 * Steers and moves the player's wave and decides when it dies. elementProcess runs each frame: a
 * dead wave only shrinks its trails, and outside demo mode a fatal obstacle hit or an empty Space
 * Shield kills it. Otherwise a stun counts down, or fly turns the body toward Direction and moves
 * it at Speed times any burst boost, adding flight distance and score. Steering goes through
 * goDirection, which also rolls the body and bends the trails, while speed changes slide through
 * SpeedI. initialize must run before elementProcess, since it creates both interpolators.
 */
using System;
using UnityEngine;

public class XWave : WorldElement
{
	const float NormalSpeed = 25;
	const float SpeedBurstDefaultMul = 4;
	const float ForwardDirection = 90;
	/// <summary>
	/// Directions are degrees with 90 moving along +y; goLeft and goRight use 150 and 30, TurnAngle
	/// either side of it.
	/// </summary>
	const float TurnAngle = 60;

	public XBody Body;
	public Transform RollGroup;
	public XBodyContact BodyContact;
	public XTrail[] Trails;
	public XShield Shield;
	public XSparks Sparks;
	public XWaveHxGlow HxGlow;
	public ParticleSystem[] DecayEmitters;
	public ParticleSystem ScrapeEmitterL;
	public ParticleSystem ScrapeEmitterR;

	[HeaderAttribute("Transforms")]
	public float YawSmoothTime = 0.05f;

	public bool UseBodyRoll = false;
	public float RollAngle = 90;
	public float RollDuration = 0.25f;
	axI.LerpFloat RollI;

	public GameObject TrailElementPrefab;
	float TrailElementTime = 0;

	public Explosion DeathExplosion;

	[HeaderAttribute("Space Shield")]
	public float SSStartupCapacity = 5;
	public float SSDefaultCapacity = 2;
	public float SSHealingSpeed = 0.05f;

	[HeaderAttribute("Trail")]
	public float TrailKillSpeed = 50;
	public float TrailElementInterval = 0.2f; // Time between laid trail elements.

	[HeaderAttribute("Fx")]
	public float StarfieldExplosionRadius = 10;

	[HeaderAttribute("Misc.")]
	public Transform InventoryOffsetMarker;
	
	bool Alive = true;

	// Tutorial vs. Gameplay.
	bool Demo = false;

	// Controls:
	bool Controlled = false;
	float Speed = NormalSpeed;
	float SpeedBurstMul = 1;
	float Direction = ForwardDirection;
	/// <summary>
	/// Ignored until Controlled; repeating the current direction adds no trail bend.
	/// </summary>
	void goDirection(float dir)
	{
		if (Controlled) {
			if (Direction != dir) {
				Direction = dir;

				if (UseBodyRoll)
					roll(Direction);

				bendTrails();
			}
		}
	}
	void roll(float a)
	{
		// The target roll scales with the turn: 150 gives (150 - 90) / 60 * RollAngle = RollAngle,
		// 30 gives its negative, and straight gives 0.
		RollI.go((Direction - ForwardDirection) / TurnAngle * RollAngle, RollDuration);
	}
	void setRollAngle(float a)
	{
		RollGroup.localRotation = Quaternion.Euler(a, 0, 0);
	}
	float getRollAngle()
	{
		// DeltaAngle maps the 0..360 Euler x into -180..180, so a roll of -90 reads back as -90
		// rather than 270.
		return Mathf.DeltaAngle(0f, RollGroup.localRotation.eulerAngles.x);
	}

	// Public:

	public bool alive()
	{
		return Alive;
	}

	public bool dead()
	{
		return !Alive;
	}
	
	public bool controlled()
	{
		return Controlled;
	}
	
	public void goLeft()
	{
		goDirection(150);
	}

	public void goRight()
	{
		goDirection(30);
	}

	public void goStraight()
	{
		goDirection(ForwardDirection);
	}

	public float direction()
	{
		return Direction;
	}

	// Space Shield.
	float SpaceShield = 0;
	float SpaceShieldActiveCapacity = 0;

	// Flight distance.
	float YawVelocity;
	float FlightDistance = 0;
	bool DefaultSequenceEnteredOnce = false;

	// Tutorial sequence.
	bool TutorialSequenceEnteredOnce = false;

	// Sequence triggers.
	bool OnTrack = false;

	// Stun duration.
	float StunDuration = 0;

	// Bonus durations.
	float MagnetDuration = 0;

	// Occupied sequence activator.
	SequenceActivator LastSequenceActivator = null;

	// Speed interpolator.
	axI.LerpFloat SpeedI;

	// Speed burst
	float SpeedBurstStartPos = 0;
	float SpeedBurstEndPos = 0;

	public void setFlightDistance(float d)
	{
		FlightDistance = d;
	}

	public float flightDistance()
	{
		return FlightDistance;
	}

	public void setDemoMode(bool enable)
	{
		Demo = enable;
	}
	
	public void speedUp()
	{
		// Speeds here are multiples of NormalSpeed; the step is clamped to WaveSpeedMax and slid
		// over WaveSpeedSlideDuration.
		float s = speed() + SGame.set.WaveSpeedIncrement;
		if (s > SGame.set.WaveSpeedMax)
			s = SGame.set.WaveSpeedMax;
		slideSpeed(s, SGame.set.WaveSpeedSlideDuration);
	}

	public void slowDown()
	{
		float s = speed() - SGame.set.WaveSpeedIncrement;
		if (s < SGame.set.WaveSpeedMin)
			s = SGame.set.WaveSpeedMin;
		slideSpeed(s, SGame.set.WaveSpeedSlideDuration);
	}

	public void slideSpeed(float speed, float duration = 0)
	{
		SpeedI.go(speed, duration);
	}

	public void setSpeed(float speed)
	{
		// SpeedI works in these relative units: a value of 2 sets Speed to 50, and speed() reads
		// it back as 2.
		Speed = NormalSpeed * speed;
	}

	public float speed()
	{
		return Speed / NormalSpeed;
	}

	public float worldSpeed()
	{
		return Speed;
	}

	public void speedBurst(float distance, float speedMul = 1)
	{		
		if (distance <= 0) {
			SpeedBurstStartPos = SpeedBurstEndPos = Handle.position.y; // Terminate existing/ongoing.
		} else {			
			SpeedBurstStartPos = Handle.position.y;
			SpeedBurstEndPos = SpeedBurstStartPos + distance;
		}

		// A multiplier of exactly 1 selects SpeedBurstDefaultMul instead.
		if (speedMul == 1)
			SpeedBurstMul = SpeedBurstDefaultMul;
		else
			SpeedBurstMul = speedMul;
	}

	public void enableMagnet(float duration)
	{
		MagnetDuration = duration;
	}

	public bool magnetEnabled()
	{
		return MagnetDuration > 0;
	}

	public float magnetRadius()
	{
		return SGame.set.MagnetRadius;
	}

	// Sequences:
	public void consume(GameObject go)
	{
		if (alive()) {
			Consumable c = go.GetComponent<Consumable>();

			if (!c)
				c = go.GetComponentInParent<Consumable>();

			if (c) {
				c.take();

				if (c is CHx && HxGlow)
					HxGlow.flash();
			} else
				Debug.LogError(go.name + " has no Consumable component attached.");
		}
	}

	public float spaceShield()
	{
		return SpaceShield;
	}

	public float spaceShieldCapacity()
	{
		return SpaceShieldActiveCapacity;
	}

	public void restoreSpaceShield()
	{
		SpaceShield = SpaceShieldActiveCapacity;
	}

	void healSpaceShield()
	{
		// Heals at SSHealingSpeed per unit of elapsed time, never above the active capacity.
		SpaceShield += com.time.td() * SSHealingSpeed;

		if (SpaceShield >= SpaceShieldActiveCapacity)
			SpaceShield = SpaceShieldActiveCapacity;
	}

	public void tileEntered(CellElement e)
	{
		if (e) {
			SequenceActivator a = e.sequenceActivator();

			// Comparing with the last activator keeps one activator from firing again on each of
			// its tiles.
			if (a && a != LastSequenceActivator) {
				a.activate();
				LastSequenceActivator = a;
				sequenceChanged(a.sequence());
			}

			Tile tile = e as Tile;

			if (tile)
				tile.flash();

			CellComplexElement ce = e as CellComplexElement;

			if (ce)
				ce.flash();
		}

		// Every tile entry sets the capacity to SSDefaultCapacity, replacing SSStartupCapacity; a
		// higher SpaceShield is cut down on the next heal.
		SpaceShieldActiveCapacity = SSDefaultCapacity;
	}

	public void trackEntered(CellElement e)
	{
		OnTrack = true;

		if (Sparks)
			Sparks.activate(false);

		SGame.go.cam.World.shakeInSpace(false);
	}

	public void trackExited(CellElement e)
	{
		OnTrack = false;

		if (Sparks && !Demo)
			Sparks.activate(true);

		SGame.go.cam.World.shakeInSpace(true);
	}

	// Misc.
	public bool onTrack()
	{
		return OnTrack;
	}

	public Vector2 inventoryDislayOffset()
	{
		return InventoryOffsetMarker ? InventoryOffsetMarker.localPosition: Vector2.zero;
	}

	void sequenceChanged(GSequence sequence)
	{
		if (!DefaultSequenceEnteredOnce && sequence.Type == GSequence.TrackType.Default)
		{
			DefaultSequenceEnteredOnce = true;
			firstTimeDefaultSequenceEntered();
		}

		if (!TutorialSequenceEnteredOnce && sequence.Type == GSequence.TrackType.Demo)
		{
			TutorialSequenceEnteredOnce = true;
			firstTimeTutorialSequenceEntered();
		}
	}

	void firstTimeDefaultSequenceEntered()
	{
		if (!App.tutorialPlayed()) {
			App.setTutorialPlayed(true);
			App.saveSettings();
		}

		SGame.go.waveUI.FlightMeter.show();
		SGame.go.waveUI.TutorialInfoTag.hide();

		// New HiScore marker.
		if (App.hiScore() > flightDistance()) {
			// The marker sits as far ahead as the hi score is from the current distance; for
			// example, hi score 500, distance 0 and y 1200 put it at 1700.
			float ypos = Handle.position.y + (App.hiScore() - flightDistance());
			createHiScoreMarker(ypos);
		}
	}

	void firstTimeTutorialSequenceEntered()
	{
		SGame.go.waveUI.TutorialInfoTag.show();
	}

	public void enableDecayEmitters(bool doEnable)
	{
		for (int i = 0; i < DecayEmitters.Length; ++i)
			DecayEmitters[i].enableEmission = doEnable;
	}

	public void enableScrapeEmitterLeft(bool doEnable)
	{
		ScrapeEmitterL.enableEmission = doEnable;
	}

	public void enableScrapeEmitterRight(bool doEnable)
	{
		ScrapeEmitterR.enableEmission = doEnable;
	}

	// Background Implementation:
	void fly()
	{		
		Body.setYaw(Mathf.SmoothDampAngle(Body.yaw(), Direction, ref YawVelocity, YawSmoothTime));

		// Process player speed interpolation.
		SpeedI.process();

		// Process speed burst.
		float boost = 1;

		// Equal start and end mean no burst. Otherwise boost falls linearly from SpeedBurstMul to
		// 1 over the distance; for example, start 100, end 120 and mul 4 give 2.5 at y 110.
		if (SpeedBurstEndPos != SpeedBurstStartPos) {
			if (Handle.position.y < SpeedBurstEndPos) {
				boost = Mathf.Lerp(SpeedBurstMul, 1, (Handle.position.y - SpeedBurstStartPos) / (SpeedBurstEndPos - SpeedBurstStartPos));
			} else {
				// Reaching the end position clears the burst.
				SpeedBurstEndPos = SpeedBurstStartPos = 0;
			}
		}

		// Fly.
		Vector2 f = new Vector2(
			Mathf.Cos(Mathf.Deg2Rad * Direction) * Speed * boost * com.time.td(),
			Mathf.Sin(Mathf.Deg2Rad * Direction) * Speed * boost * com.time.td());

		// Only the y part of the step counts as flight distance, so a 30 or 150 degree heading
		// adds half the forward rate.
		Body.move(f);

		// Process animation interpolation.
		RollI.process();

		// Count flight distance only once the default sequence has been entered.
		if (DefaultSequenceEnteredOnce)
			FlightDistance += f.y;

		// Activate wave-camera action-tandem when ready.
		if (!Controlled && SGame.go.cam.World.chasing())
			Controlled = true;

		// Update Space Shield.
		if (BodyContact.stayCollider())
			healSpaceShield();
	}

	void explode()
	{
		SGame.world.explode(DeathExplosion, 1.0f, Handle.position);

		// Screen shake.
		SGame.go.cam.World.shake("Explosion");

		// Star effect.
		Vector3 v = SGame.go.cam.World.cam().WorldToViewportPoint(Handle.position);
		// The wave's world position goes through the world camera's viewport and back out through
		// the starfield camera, so the starfield burst appears under the wave on screen.
		Vector3 d = SGame.go.cam.Starfield.cam().ViewportToWorldPoint(v);
		SGame.go.world.Starfields.explode(d, StarfieldExplosionRadius);

		SCom.go.sound.SparkExplosion.play();
	}

	void stun(float duration)
	{
		Controlled = false;
		// elementProcess counts StunDuration down and calls unstun at zero; the wave does not fly
		// meanwhile.
		StunDuration = duration;

		bendTrails();
	}

	void unstun()
	{
		BodyContact.clearObstaclesContacts();
		Controlled = true;
		StunDuration = 0;

		bendTrails();
		// Runs after Controlled is set, since goDirection ignores calls while the wave is
		// uncontrolled.
		goStraight();
	}

	bool stunned()
	{
		return StunDuration > 0;
	}

	void die()
	{
		if (Alive)
		{
			Debug.Log("Wave died.");

			SGame.setLastFlightDistance(flightDistance());

			Alive = false;
			Controlled = false;

			explode();

			SGame.world.destroyXWave();

			// Exit SGame.
			SGame.go.cam.World.shakeInSpace(false);
			SGame.end(true);
		} else
			Debug.LogWarning("Wave is already dead!");
	}

	// Shield capacity.
	bool hitWith(Obstacle o)
	{
		Debug.Log("Wave hit with: '" + o.gameObject.name + "'. Prior hit Shield: " + Shield + ", Damage: " + o.Damage);

		// Damage above the shield's power is fatal; otherwise it is absorbed, so power 3 and
		// damage 2 leave 1.
		if (o.Damage > Shield.power())
			return false;
		
		Shield.add(-o.Damage);
		return true;
	}

	bool fatalCondition()
	{
		if (BodyContact.obstacle()) {
			if (hitWith(BodyContact.obstacle())) {
				BodyContact.obstacle().explode(Handle.position, Speed);
				SGame.go.cam.World.shake("Explosion");
				BodyContact.clearObstaclesContacts(); // Clear at once, so fx not overwhelmed.
			} else {
				SGame.go.cam.World.shake("Explosion");
				BodyContact.clearObstaclesContacts();
				return true;
			}
		}

		if (!BodyContact.stayCollider()) { // In pitfall.
			// Off any collider the Space Shield drains with elapsed time, scaled by the Stamina
			// multiplier while that bonus is active.
			SpaceShield -= com.time.td() * (SGame.go.bonus.Stamina.isActivated() ? SGame.go.bonus.Stamina.Multiplier : 1);

			if (SpaceShield <= 0) {
				SpaceShield = 0;
				Debug.Log("WaveBody: out of Space Shield.");
				// Die.
				return true;
			}
		}

		return false;
	}

	void processBonuses()
	{
		MagnetDuration -= com.time.td();

		if (MagnetDuration < 0)
			MagnetDuration = 0;
	}

	// Trails:
	void killTrails()
	{
		for (int i = 0; i < Trails.Length; ++i) {
			// After death each trail's MaxLength shrinks at TrailKillSpeed down to 0, so
			// updateLength retracts the trail.
			Trails[i].MaxLength -= com.time.td() * TrailKillSpeed;

			if (Trails[i].MaxLength < 0)
				Trails[i].MaxLength = 0;
		}
	}

	void bendTrails()
	{
		for (int i = 0; i < Trails.Length; ++i) {
			Trails[i].bend();
		}
	}

	void leaveTrailElement(GameObject prefab)
	{
		// Spawns one element per TrailElementInterval, at the wave's position with z lowered by 1.
		if (TrailElementTime <= 0) {
			com.go.instantiate(prefab, new Vector3(Handle.position.x, Handle.position.y, Handle.position.z - 1));
			TrailElementTime = TrailElementInterval;
		} else
			TrailElementTime -= com.time.td();
	}

	// Fx:
	void createHiScoreMarker(float yPos)
	{
		HiScoreLine hsl = com.go.instantiate<HiScoreLine>(SGame.go.world.HiScoreLine.gameObject, new Vector3(0, yPos, 0));
		com.go.parentAndMatchZ(hsl.transform, SGame.go.world.FxRoot);
	}

	// WorldElement Interface:
	public void initialize()
	{
		// Each interpolator gets a setter and a getter for the value it drives.
		SpeedI = new axI.LerpFloat(
			(float v) => { setSpeed(v); },
			() => { return speed(); });

		// Roll.
		RollI = new axI.LerpFloat(
			(float v) => { setRollAngle(v); },
			() => { return getRollAngle(); });

		// Space Shield.
		SpaceShield = SpaceShieldActiveCapacity = SSStartupCapacity;

		// Shield.
		if (!Demo)
			Shield.set(SGame.go.bonus.StartupShield.isActivated() ? 3 : 0);
		else // No bonus shields. No side-blocks / hits.
			Shield.set(0);
	}

	public override void elementBegin()
	{
		Shield.gameObject.SetActive(true);

		if (Sparks)
			Sparks.gameObject.SetActive(true);

		// Wave scrape emitters.
		enableScrapeEmitterLeft(false);
		enableScrapeEmitterRight(false);

		// In demo mode the sparks object is hidden again after being enabled above; the closing
		// trackExited(null) starts the wave in the off-track state.
		if (Sparks && Demo)
			Sparks.gameObject.SetActive(false);

		// Exit track statics.
		trackExited(null);
	}

	public override void elementProcess()
	{
		// A dead wave only shrinks its trails, a demo wave skips fatalCondition and cannot die,
		// and a stunned wave neither flies nor scores.
		if (dead())
			killTrails();
		else if (!Demo && fatalCondition())
			die();
		else {
			if (stunned()) {
				// Control returns once the countdown on StunDuration reports 0.
				if (com.time.dec(ref StunDuration) == 0)
					unstun();
			} else {
				fly();

				if (!Demo)
					App.setScore(FlightDistance);

				processBonuses();
			}
		}
	}
}
