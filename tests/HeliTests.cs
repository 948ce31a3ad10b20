/*
 * Tests for the helicopter scene. They cover lift from thrust, the dust effect, the altitude and
 * controls texts, and the camera height. They also check the message that switches input off,
 * damage sent on ground contact, the silencing after Detonate, and foam on the water mesh that
 * builds up and then fades.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class HeliTests
{
	/// <summary>
	/// Added to the rotor so that damage messages sent to that object are caught; it keeps only the
	/// last amount, not a total.
	/// </summary>
	public class DamageReceiver : MonoBehaviour
	{
		public float damage;

		public void ApplyDamage(float amount)
		{
			damage = amount;
		}
	}

	[Fact]
	public void ThrustLiftsTheHelicopterWithDustStatusControlsAndCamera()
	{
		Play.Start("heli");
		Heli heli = Play.Find<Heli>();
		Engine.axes["Thrust"] = 1;
		Play.Frames(50);
		float height = heli.transform.position.y;
		Assert.True(height > 10);
		Assert.True(Play.On<ParticleEmitter>("dust").emitted > 0);
		// The altitude is read back out of the status text with a regex.
		float shown = float.Parse(Regex.Match(Play.On<GUIText>("status").text, @"ground altitude=([\d.]+)m").Groups[1].Value);
		// The shown altitude may trail the real one by up to a metre: a height of 12.4 allows
		// shown values from 11.4 to 12.4.
		Assert.InRange(shown, height - 1, height);
		Assert.StartsWith("Use arrow keys", Play.On<GUIText>("controls").text);
		// The camera is expected 15 units above the helicopter.
		Assert.Equal(height + 15, Camera.main.transform.position.y, 1);
	}

	[Fact]
	public void SwitchedOffInputIsIgnored()
	{
		Play.Start("heli");
		Play.Find<Heli>().gameObject.SendMessage("SetEnableUserInput", false);
		Engine.axes["Thrust"] = 1;
		Play.Frames(20);
		// Even after 20 frames at full thrust, the helicopter stays below 3 units of height.
		Assert.True(Play.Find<Heli>().transform.position.y < 3);
	}

	[Fact]
	public void GroundContactBroadcastsDamageAndDetonateSilencesTheHelicopter()
	{
		Play.Start("heli");
		Heli heli = Play.Find<Heli>();
		// The tag marks the helicopter's own collisions as destructive, so touching the ground
		// sends damage.
		heli.tag = "DestructiveCollider";
		DamageReceiver receiver = (DamageReceiver)GameObject.Find("rotor").AddComponent(typeof(DamageReceiver));
		Play.Until(() => receiver.damage > 0, 100);
		// Ground contact sends infinite damage.
		Assert.Equal(float.PositiveInfinity, receiver.damage);
		heli.gameObject.SendMessage("Detonate", null);
		Engine.axes["Thrust"] = 1;
		Play.Frames(20);
		// After Detonate, thrust no longer does anything: the sound volume is 0, the rotor blur is
		// transparent, and the helicopter falls.
		Assert.Equal(0, heli.audio.volume);
		Assert.Equal(0, Play.On<MeshRenderer>("rotor").material.colors["_BlurColor"].a);
		Assert.True(heli.rigidbody.velocity.y < 0);
	}

	[Fact]
	public void FlyingOverTheWaterLeavesFoamThatFadesAway()
	{
		Play.Start("heli");
		Mesh mesh = Play.On<MeshFilter>("water").mesh;
		// The helicopter rises a little, then moves forward over the water so that foam is made.
		Engine.axes["Thrust"] = 0.3f;
		Play.Frames(10);
		Engine.axes["Thrust"] = 0;
		Engine.axes["Vertical"] = 1;
		Play.Frames(25);
		Engine.axes["Vertical"] = 0;
		Play.Until(() => mesh.vertexCount > 0, 400);
		// Each foam quad has 4 vertices and 6 triangle indices, so 8 vertices give 12 indices.
		Assert.Equal(mesh.vertexCount / 4 * 6, mesh.triangles.Length);
		Play.Until(() => mesh.vertexCount == 0, 1000);
	}
}
