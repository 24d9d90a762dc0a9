/*
 * Moves the worm's head as a physics body and drags the other segments behind it. Start builds the
 * segments from Snake.Instance.size and keeps their count in step with it. Input stored by MoveX
 * and MoveY feeds UpdateFunc, which UpdateManager calls while this component is enabled. The head
 * switches at y = -0.5 between steered underground movement and gravity-driven flight.
 * Acceleration is shared through Snake.Instance.acceleration, derived from the speed upgrade.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using UnityEngine;

namespace CacingBesarAlaska
{
	public class SnakeView : MonoBehaviour
	{
		public float speed = 25;
		public float acceleration = 15;
		public Transform cam;
		public ParticleSystem[] particles;
		public List<Transform> bodyParts = new List<Transform>();
		public CacingBodyView cacingBodyPrefab;
		public List<SpriteRenderer> bodyPartsSprRen = new List<SpriteRenderer>();
		Transform curBodyPart;
		Transform prevBodyPart;
		private float velocityX;
		private float velocityY;
		private float minDis = 3;
		private Rigidbody rb;
		private float moveX;
		private float moveY;
		/// <summary>
		/// Facing sign, 1 or -1, used as every segment's x scale.
		/// </summary>
		private float turn = 1;
		private string area = "onGround";

		private void Start()
		{
			SetAcceleration();

			particles[0].gameObject.SetActive(false);
			particles[1].gameObject.SetActive(false);

			rb = bodyParts[0].GetComponent<Rigidbody>();
			// A tiny rightward velocity gives the first heading a direction: atan2(-0.0001, 0) is
			// -90 degrees, which keeps turn at 1.
			rb.velocity = new Vector3(0.0001f, 0, 0);

			// Index 0 is the head. With size 4, parts 1 and 2 get the body image and part 3 the
			// tail, and each 0.01 step in z sets draw order.
			for (int a = 1; a < Snake.Instance.size.Value; a++) {
				CacingBodyView cloneCacingBody = Instantiate(cacingBodyPrefab);
				cloneCacingBody.transform.SetParent(transform);
				cloneCacingBody.transform.localPosition = new Vector3(-0.0005f * a, -2.5f, a * 0.01f);
				cloneCacingBody.ChangeImage(a == Snake.Instance.size.Value - 1 ? "tail" : "body");
				bodyParts.Add(cloneCacingBody.transform);
				bodyPartsSprRen.Add(cloneCacingBody.transform.GetChild(0).GetComponent<SpriteRenderer>());
			}


			// The property emits its current value on subscribe, when the count already matches,
			// so only later changes act. Growing turns the old tail into body and appends new
			// tails that face the current turn and are tinted when invincible. Shrinking removes
			// from the end.
			Snake.Instance.size.TakeUntilDisable(gameObject)
						.Subscribe(size => {
							if (bodyParts.Count < size) {
								for (int a = size - bodyParts.Count, b = 0; b < a; b++) {
									bodyParts[bodyParts.Count - 1].GetComponent<CacingBodyView>().ChangeImage("body");

									CacingBodyView cloneCacingBody = Instantiate(cacingBodyPrefab);
									cloneCacingBody.transform.SetParent(transform);
									cloneCacingBody.ChangeImage("tail");
									cloneCacingBody.transform.localScale = new Vector3(turn, 1, 1);

									bodyParts.Add(cloneCacingBody.transform);

									SpriteRenderer sprRen = cloneCacingBody.transform.GetChild(0).GetComponent<SpriteRenderer>();

									bodyPartsSprRen.Add(sprRen);

									if (Snake.Instance.isInvincible) {
										sprRen.color = new Color(0.5f, 0.5f, 1);
									}
								}
							}
							else if (bodyParts.Count > size) {
								for (int a = bodyParts.Count - size, b = 0; b < a; b++) {
									Destroy(bodyParts[bodyParts.Count - 1].gameObject);
									bodyParts.RemoveAt(bodyParts.Count - 1);
									bodyPartsSprRen.RemoveAt(bodyPartsSprRen.Count - 1);
								}
							}
						});

			Snake.Instance.acceleration.TakeUntilDisable(gameObject)
						.Subscribe(acc => {
							acceleration = acc;
						});

		}

		/// <summary>
		/// Acceleration is 15 plus 5 + 2(a - 1) for each speed level a; level 3 gives 15 + 5 + 7 +
		/// 9 = 36.
		/// </summary>
		public void SetAcceleration()
		{
			Snake.Instance.acceleration.Value = 15;

			for (int a = 1; a <= Persistence.speed.Value; a++) {
				Snake.Instance.acceleration.Value += (5 + 2 * (a - 1));
			}
		}

		public void EggHatch()
		{
			rb.velocity = new Vector3(1, 0, 0);
		}

		public void MoveX(float value)
		{
			moveX = value;
		}

		public void MoveY(float value)
		{
			moveY = value;
		}

		void OnEnable()
		{
			UpdateManager.OnUpdate += UpdateFunc;
		}

		void OnDisable()
		{
			UpdateManager.OnUpdate -= UpdateFunc;
		}

		void UpdateFunc()
		{
			// Underground the head steers on both axes and is capped at speed. Rising above y =
			// -0.5 turns gravity on and drag off and sprays sand at that point.
			if (area == "onGround") {
				if (!Snake.Instance.isDead) {
					rb.AddForce(
						moveX * acceleration,
						moveY * acceleration,
						0
					);
				}

				rb.velocity = Vector3.ClampMagnitude(rb.velocity, speed);

				if (bodyParts[0].position.y > -0.5f) {
					area = "offGround";
					rb.useGravity = true;
					rb.drag = 0;

					Sand.Instance.SandSpread(bodyParts[0].position.x);
				}
			}
			else if (area == "offGround") {
				// Airborne, only half the horizontal force applies; landing restores drag 2,
				// sprays sand and resets the combo.
				if (!Snake.Instance.isDead) {
					rb.AddForce(
						moveX * acceleration / 2,
						0,
						0
					);
				}
				if (bodyParts[0].position.y <= -0.5f) {
					area = "onGround";
					rb.useGravity = false;
					rb.drag = 2;

					Sand.Instance.SandSpread(bodyParts[0].position.x);

					Snake.Instance.combo.Value = 0;
				}
			}

			// Turns the head's up axis toward its velocity. Moving right gives -90 (read back as
			// 270), while moving left gives 90, which flips turn to -1 and mirrors every segment.
			float angle = Mathf.Atan2(-rb.velocity.x, rb.velocity.y) * Mathf.Rad2Deg;
			rb.rotation = Quaternion.Euler(0, 0, angle);

			if (bodyParts[0].rotation.eulerAngles.z <= 180 && turn == 1) {
				turn = -1;

				for (int a = 0; a < bodyParts.Count; a++) {
					bodyParts[a].localScale = new Vector3(turn, 1, 1);
				}
			}
			else  if (bodyParts[0].rotation.eulerAngles.z > 180 && turn == -1) {
				turn = 1;

				for (int a = 0; a < bodyParts.Count; a++) {
					bodyParts[a].localScale = new Vector3(turn, 1, 1);
				}
			}

			cam.position = new Vector3(bodyParts[0].position.x, bodyParts[0].position.y >= 0.5f ? bodyParts[0].position.y : 0.5f, cam.position.z);

			for (int a = 1; a < bodyParts.Count; a++) {
				curBodyPart = bodyParts[a];
				prevBodyPart = bodyParts[a - 1];

				if (curBodyPart.position.y > 0) {
					curBodyPart.GetComponent<CacingBodyView>().Falling();
				}
				else {
					curBodyPart.GetComponent<CacingBodyView>().OnGround();
				}

				float distance = Vector3.Distance(prevBodyPart.position, curBodyPart.position);
				// Keeps each segment at most 0.5 from the one ahead: at distance 2, t = 0.75 moves
				// it 1.5 along the line, leaving exactly 0.5.
				if (distance > 0.5f) {
					curBodyPart.position = Vector3.Lerp(curBodyPart.position, prevBodyPart.position, 1.0f - 0.5f / distance);
					curBodyPart.localPosition = new Vector3(curBodyPart.localPosition.x, curBodyPart.localPosition.y, a * 0.01f);
				}

				// Aligns the segment with the line to its predecessor, turned 180 degrees when
				// turn is 1.
				curBodyPart.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(curBodyPart.position.y - prevBodyPart.position.y, curBodyPart.position.x - prevBodyPart.position.x) * Mathf.Rad2Deg + (turn == 1 ? 180 : 0));
			}
		}

		/// <summary>
		/// Flashes body sprites red and fades them to white in five 0.04-second steps. Steps are
		/// skipped while invincible so that tint stays, and callback always runs at the end.
		/// </summary>
		public IEnumerator GetHitCor(Action callback)
		{
			if (!Snake.Instance.isInvincible) {
				for (int a = 0; a < bodyPartsSprRen.Count; a++) {
					bodyPartsSprRen[a].color = new Color(1, 0, 0);
				}
			}
			yield return new WaitForSeconds(0.04f);
			if (!Snake.Instance.isInvincible) {
				for (int a = 0; a < bodyPartsSprRen.Count; a++) {
					bodyPartsSprRen[a].color = new Color(1, 0.2f, 0.2f);
				}
			}
			yield return new WaitForSeconds(0.04f);
			if (!Snake.Instance.isInvincible) {
				for (int a = 0; a < bodyPartsSprRen.Count; a++) {
					bodyPartsSprRen[a].color = new Color(1, 0.4f, 0.4f);
				}
			}
			yield return new WaitForSeconds(0.04f);
			if (!Snake.Instance.isInvincible) {
				for (int a = 0; a < bodyPartsSprRen.Count; a++) {
					bodyPartsSprRen[a].color = new Color(1, 0.6f, 0.6f);
				}
			}
			yield return new WaitForSeconds(0.04f);
			if (!Snake.Instance.isInvincible) {
				for (int a = 0; a < bodyPartsSprRen.Count; a++) {
					bodyPartsSprRen[a].color = new Color(1, 0.8f, 0.8f);
				}
			}
			yield return new WaitForSeconds(0.04f);
			if (!Snake.Instance.isInvincible) {
				for (int a = 0; a < bodyPartsSprRen.Count; a++) {
					bodyPartsSprRen[a].color = new Color(1, 1, 1);
				}
			}

			callback();
		}

		/// <summary>
		/// Despite the name, this sets the RGB of every body sprite, with alpha 1 from the
		/// three-argument Color constructor.
		/// </summary>
		public void ChangeAlpha(float red, float green, float blue)
		{
			for (int a = 0; a < bodyPartsSprRen.Count; a++) {
				bodyPartsSprRen[a].color = new Color(red, green, blue);
			}
		}

		/// <summary>
		/// Adds 30 acceleration for 7 seconds; the end recomputes it from the speed level instead
		/// of subtracting 30.
		/// </summary>
		public IEnumerator GetSpeedExtraItem()
		{
			particles[0].gameObject.SetActive(true);
			particles[1].gameObject.SetActive(true);

			particles[0].Play();
			particles[1].Play();

			Snake.Instance.acceleration.Value += 30;
			Snake.Instance.isSpeed = true;

			yield return new WaitForSeconds(7);

			particles[0].gameObject.SetActive(false);
			particles[1].gameObject.SetActive(false);

			SetAcceleration();

			Snake.Instance.isSpeed = false;
		}
	}
}
