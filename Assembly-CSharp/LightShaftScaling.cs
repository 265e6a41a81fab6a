/*
 * Stretches a light-shaft object along its local z axis to the distance a forward raycast against
 * hitLayer reaches, capped at MaxDistance, which can follow a light's range. It runs in the editor
 * as well as in play mode. Each Update it can also sample the texture colour behind the shaft into
 * the material's _SampleColor and fade the material via _ShaftFading by player distance. It can
 * also turn the shaft about z toward the player, relative to the rotation captured in Start. The
 * static flags reduce the raycast or the colour sample to a single pass.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode]
public class LightShaftScaling : MonoBehaviour
{
	[HideInInspector]
	public float MaxDistance = 1f;

	[HideInInspector]
	public bool SourceRange;

	[HideInInspector]
	public Light LightSource;

	[HideInInspector]
	public bool SampleColor;

	[HideInInspector]
	public bool StaticSample;

	[HideInInspector]
	public float SampleDistance = 1f;

	[HideInInspector]
	public Color SampledColor = default(Color);

	[HideInInspector]
	public bool enableFading;

	[HideInInspector]
	public Transform playerPosition;

	[HideInInspector]
	public float playerDistance;

	public float fadeDistance;

	[HideInInspector]
	public LayerMask hitLayer;

	[HideInInspector]
	public bool StaticLightShafts;

	private bool isCasted;

	private bool readable = true;

	public bool billBoardOn;

	public bool inverseBillboard;

	public float offset;

	private Quaternion newRot;

	private Quaternion cRot;

	public bool waiting = true;

	public virtual void Start()
	{
		// The starting local rotation is kept as a fixed base, so each billboard turn is computed
		// from it rather than added to the previous frame's rotation.
		cRot = transform.localRotation;
		if (SampleColor && StaticSample)
		{
			ColorSampler();
		}
	}

	public virtual void Update()
	{
		if (SourceRange)
		{
			if (!LightSource)
			{
				// With no LightSource assigned, the range comes from the parent's Light when the
				// parent has one, otherwise from a Light on this object.
				MaxDistance = ((!transform.parent || !transform.parent.GetComponent(typeof(Light))) ? transform.GetComponent<Light>() : transform.parent.GetComponent<Light>()).range;
			}
			else
			{
				MaxDistance = LightSource.range;
			}
		}
		if (!StaticLightShafts)
		{
			RaycastHit hit;
			// A hit sets z scale to the hit distance, for example 3.5 when a wall is 3.5 units
			// away and MaxDistance is 10; a miss sets z to MaxDistance.
			if (Physics.Raycast(transform.position, transform.forward, out hit, MaxDistance, hitLayer))
			{
				Vector3 new_scale = transform.localScale;
				new_scale.z = hit.distance;
				transform.localScale = new_scale;
			}
			else
			{
				Vector3 local_scale = transform.localScale;
				local_scale.z = MaxDistance;
				transform.localScale = local_scale;
			}
		}
		else if (!isCasted)
		{
			RaycastHit hit2;
			if (Physics.Raycast(transform.position, transform.forward, out hit2, MaxDistance, hitLayer))
			{
				Vector3 new_scale2 = transform.localScale;
				new_scale2.z = hit2.distance;
				transform.localScale = new_scale2;
			}
			else
			{
				Vector3 local_scale2 = transform.localScale;
				local_scale2.z = MaxDistance;
				transform.localScale = local_scale2;
			}
			// Marks the one-time cast as done, so static shafts keep this length for the rest of
			// the component's life.
			isCasted = true;
		}
		if (SampleColor && !StaticSample)
		{
			ColorSampler();
		}
		if (enableFading)
		{
			ShaftFader();
		}
		if (billBoardOn)
		{
			StartCoroutine(billBoard());
		}
	}

	public virtual void ColorSampler()
	{
		RaycastHit hit;
		// Casts backward, opposite the shaft's direction, up to SampleDistance; on a miss the
		// material keeps its last sampled colour.
		if (!Physics.Raycast(transform.position, -transform.forward, out hit, SampleDistance))
		{
			return;
		}
		// Only a MeshCollider hit reports usable texture coordinates, so other collider types are
		// skipped.
		if (hit.collider.GetType() != typeof(MeshCollider))
		{
			readable = false;
			return;
		}
		readable = true;
		if (readable)
		{
			Texture2D texture = (Texture2D)hit.transform.GetComponent<Renderer>().material.mainTexture;
			Vector2 textureCoord = hit.textureCoord;
			// Bilinear lookup at the hit's UV, which lies in the 0 to 1 range.
			Color color_sample = texture.GetPixelBilinear(textureCoord.x, textureCoord.y);
			transform.GetComponent<Renderer>().material.SetColor("_SampleColor", color_sample);
		}
	}

	public virtual void ShaftFader()
	{
		if (playerPosition == null)
		{
			return;
		}
		playerDistance = Vector3.Distance(transform.position, playerPosition.position);
		// With fadeDistance 10 and the player 4 units away, this gives 0.4; beyond 10 units it
		// clamps to 1.
		playerDistance = MathG.Map(playerDistance, 0f, fadeDistance, 0f, 1f);
		playerDistance = Mathf.Clamp(playerDistance, 0f, 1f);
		if (playerPosition != null)
		{
			transform.GetComponent<Renderer>().material.SetFloat("_ShaftFading", playerDistance);
		}
	}

	public virtual IEnumerator billBoard()
	{
		if (waiting)
		{
			// Only the first run waits for the end of the frame; later runs rotate immediately.
			yield return new WaitForEndOfFrame();
			waiting = false;
		}
		newRot = Quaternion.LookRotation(playerPosition.position - transform.position);
		if (!inverseBillboard)
		{
			// The base z angle is reduced by the player's yaw and shifted by offset; the inverse
			// branch adds the yaw instead.
			newRot.eulerAngles = new Vector3(cRot.eulerAngles.x, cRot.eulerAngles.y, cRot.eulerAngles.z + (-newRot.eulerAngles.y + offset));
		}
		else
		{
			newRot.eulerAngles = new Vector3(cRot.eulerAngles.x, cRot.eulerAngles.y, cRot.eulerAngles.z + (newRot.eulerAngles.y + offset));
		}
		transform.localRotation = newRot;
	}
}
