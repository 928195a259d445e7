/*
 * Tests BackgroundSelect, MouseController and SocialPlug on hand-built GameObjects rather than a
 * Round. Each test steps Engine and reads the recorded Input, Application URLs and
 * AndroidJavaObject calls.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// BackgroundSelect, MouseController and SocialPlug.
public class SceneryTests : SceneTest {
	[Fact]
	public void Background_puts_one_of_its_four_sprites_at_random() {
		Sprite[] sprites = { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
		HashSet<Sprite> shown = new HashSet<Sprite>();
		// 100 fresh backdrops, each drawing at Start, make missing any of the four sprites very
		// unlikely if all can be drawn.
		for (int i = 0; i < 100; i++) {
			GameObject backdrop = new GameObject("Background");
			SpriteRenderer renderer = backdrop.AddComponent<SpriteRenderer>();
			BackgroundSelect select = backdrop.AddComponent<BackgroundSelect>();
			(select.bg1, select.bg2, select.bg3, select.bg4) = (sprites[0], sprites[1], sprites[2], sprites[3]);
			Engine.Step(0);
			shown.Add(renderer.sprite);
		}
		Assert.True(shown.SetEquals(sprites));
	}

	[Fact]
	public void Mouse_walks_to_the_clicked_ground_facing_its_way_and_keeps_its_target_on_a_miss() {
		GameObject camera = new GameObject("Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 0, -10);
		// The mask 1 << 8 (256) selects only layer 8, so clicks register on this ground alone.
		GameObject ground = new GameObject("Ground") { layer = 8 };
		ground.transform.localScale = new Vector3(20, 20, 1);
		GameObject walker = new GameObject("Walker");
		Animator anim = walker.AddComponent<Animator>();
		walker.AddComponent<MouseController>().ground = 1 << 8;
		Engine.Step(0.1f);
		// A click at x = -3, left of the walker, flips localScale.x to -1. Moving 0.5 units in 0.1
		// s gives the animator a speed of 5.
		Input.mousePosition = new Vector3(-3, 1, 0);
		Input.buttonsDown.Add(0);
		Engine.Step(0.1f);
		Assert.Equal(-1, walker.transform.localScale.x);
		Assert.Equal(0.5, walker.transform.position.magnitude, 3);
		Assert.Equal(5, anim.GetFloat("speed"), 3);
		// This click misses the ground, so the earlier target is kept and reached within 10 s at z
		// -2.5.
		Input.mousePosition = new Vector3(100, 100, 0);
		Input.buttonsDown.Add(0);
		Engine.Step(10);
		Assert.Equal(new Vector3(-3, 1, -2.5f), walker.transform.position);
		Engine.Step(0.1f);
		Assert.Equal(0, anim.GetFloat("speed"));
		// The right button sets either the attack or the special flag.
		Input.buttonsDown.Add(1);
		Engine.Step(0.1f);
		Assert.True(anim.GetBool("attack") || anim.GetBool("special"));
	}

	[Fact]
	public void Share_starts_one_text_intent_after_the_frame_and_tweet_and_rate_open_their_urls() {
		SocialPlug social = new GameObject("SocialPlug").AddComponent<SocialPlug>();
		AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
		int started = activity.calls.Count;
		// Two presses before a frame start nothing yet, and the frame that follows starts exactly
		// one intent.
		social.ShareButton();
		social.ShareButton();
		Assert.Equal(started, activity.calls.Count);
		Engine.Step(0.1f);
		var start = Assert.Single(activity.calls.Skip(started));
		Assert.Equal("startActivity", start.method);
		AndroidJavaObject intent = (AndroidJavaObject)start.args[0];
		string[] calls = intent.calls.Select(call => call.method + " " + string.Join(" ", call.args)).ToArray();
		// The intent is built as a SEND action, then the share text, then the text/plain type.
		Assert.Equal("setAction android.intent.action.SEND", calls[0]);
		Assert.Matches("^putExtra android.intent.extra.TEXT You should try '.+' on Google Play https://play.google.com/store/apps/details\\?id=.+$", calls[1]);
		Assert.Equal("setType text/plain", calls[2]);
		// A press after the frame queues another share, which starts on the next frame.
		social.ShareButton();
		Engine.Step(0.1f);
		Assert.Equal(started + 2, activity.calls.Count);
		// The tweet URL encodes spaces as '+', and its url and related fields hold %09.
		social.Sharetweet();
		Assert.Matches("^http://twitter.com/intent/tweet\\?text=Come\\+check\\+out\\+[^&]+&url=%09&related=%09&lang=en$", Application.urlsOpened[0]);
		social.RateButton();
		Assert.StartsWith("market://details?id=", Application.urlsOpened[1]);
	}
}
