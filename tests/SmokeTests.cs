using UnityEngine;
using Xunit;

public class SmokeTests {
	[Fact]
	public void PlayerMovesAndJumps() {
		Scene.New();
		Scene.Floor();
		var (p1, p2) = Scene.Players();
		Engine.Step(5);
		Assert.True(p1.onGround);
		Scene.Hold(KeyCode.RightArrow, 40);
		System.Console.WriteLine(p1.transform.position + " " + p1.rigidbody.velocity);
		Assert.True(p1.rigidbody.velocity.x > 4f);
		Scene.Hold(KeyCode.UpArrow, 1);
		Engine.Step(5);
		System.Console.WriteLine(p1.transform.position + " " + p1.transform.localScale);
		Assert.True(p1.transform.position.y > 0.6f);
		Engine.Step(60);
		Assert.True(p1.onGround);
		Assert.Equal(Vector3.one, p1.transform.localScale);
	}
}
