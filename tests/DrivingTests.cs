/*
 * Checks the steering wheel and the wheel-following script through Example's set-ups. Each set-up
 * calls Engine.Reset, so every test starts from an empty scene. The tests then step frames and
 * read the static steering.angle, the rotation recorded in GUI.drawn, or the wheel's transform.
 */
using UnityEngine;
using Xunit;

public class DrivingTests {
	[Fact]
	public void Dragging_the_steering_wheel_turns_it_by_the_angle_swept_about_its_centre() {
		Example.Steering(200, 300);
		Example.SteeringFrame();
		// Grabbed below the centre (GUI y counts down: screen y 130 is GUI y 350) and dragged to its left: the
		// wheel turns by the 90 degrees swept, not to the pointer's own 180.
		Example.Drag(new Vector3(200, 130, 0), new Vector3(160, 180, 0));
		Assert.Equal(90, steering.angle, 2);
		Assert.Equal(90, GUI.drawn[0].angle, 2);
		Example.Release();
		Assert.Equal(0.1f, steering.angle);
	}

	[Fact]
	public void A_press_outside_the_wheel_does_not_turn_it() {
		Example.Steering(200, 300);
		Example.SteeringFrame();
		Example.Drag(new Vector3(500, 100, 0), new Vector3(520, 100, 0));
		Assert.Equal(0, steering.angle);
	}

	[Fact]
	public void The_wheel_rests_on_ground_in_reach_spins_and_steers() {
		var wheel = Example.Wheel(0, 0.4f, 0.3f, 10, 15, new Vector3(0.8f, 0, 1.2f));
		for (int frame = 0; frame < 5; frame++) Engine.Step(0.1f);
		// The car stands at y 0.6 and the collider centre adds nothing to y, so a wheel resting on
		// ground at 0 has its centre one radius up, at 0.4. For rotation, 10 rpm is 60 degrees a
		// second, and five frames of 0.1 s give 30 degrees of spin, while y carries the 15 degree
		// steer.
		Assert.Equal("(0.80, 0.40, 1.20)", wheel.transform.position.ToString());
		Assert.Equal("(30.00, 15.00, 0.00)", wheel.transform.rotation.eulerAngles.ToString());
	}

	[Fact]
	public void Out_of_reach_of_the_ground_the_wheel_hangs_at_full_suspension() {
		var wheel = Example.Wheel(-0.2f, 0.4f, 0.3f, 10, 15, new Vector3(0.8f, 0, 1.2f));
		Engine.Step(0.1f);
		// The ground at -0.2 is out of reach, so the wheel hangs the full suspension distance
		// below the car: 0.6 - 0.3 = 0.3.
		Assert.Equal("(0.80, 0.30, 1.20)", wheel.transform.position.ToString());
	}

	[Fact]
	public void What_touches_the_wheel_is_carried_under_it() {
		var wheel = Example.Wheel(0, 0.4f, 0.3f, 10, 15, new Vector3(0.8f, 0, 1.2f));
		var crate = new GameObject("crate");
		wheel.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = crate });
		Assert.Same(wheel.transform, crate.transform.parent);
	}
}
