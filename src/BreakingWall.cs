/*
 * Breaks a wall in one of three ways when BreakWall is called and puts it back on Replay. Awake
 * caches each block's starting position, rotation and scale so a physical break, which pushes
 * blocks away from the hit point, can be undone. The fade modes only fire animator triggers. The
 * wall's collider is turned off on break and on again on Replay.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class BreakingWall : MonoBehaviour, Break, IRestart 
{
	public enum BreakMode
	{
		Physical,
		FadeOut,
		FadeStep
	}

	public Rigidbody2D[] blocks;
	public float BreakForce;
	public BreakMode mode;
	
	BoxCollider2D collider;
	Animator anim;
	/// <summary>
	/// Filled in Awake in the same order as blocks, so index i restores blocks[i].
	/// </summary>
	StoreTransform[] BlockTransforms;
    private AudioSource audio;

	void Awake ()
	{
        audio = GameObject.Find("BreakingWallsSound").GetComponent<AudioSource>();
		collider = GetComponent<BoxCollider2D>();
		anim = GetComponent<Animator>();

		BlockTransforms = new StoreTransform[blocks.Length];

		for(int i = 0; i < BlockTransforms.Length;i++)
		{
			Transform blockTransform = blocks[i].GetComponent<Transform>();
			BlockTransforms[i] = new StoreTransform(blockTransform.position,blockTransform.rotation,blockTransform.localScale);
		}
	}
	

	public void BreakWall(Vector2 hitPosition)
	{
        collider.enabled = false;

		if(mode == BreakMode.Physical)
		{
			PhysicalBreak(hitPosition);
		}
		else if(mode == BreakMode.FadeOut)
		{
			FadeOutBreak();
		}
		else if(mode == BreakMode.FadeStep)
		{
			FadeStepBreak();
		}
	}

	private void PhysicalBreak(Vector2 hitPosition)
	{
        audio.Play();

		for(int i = 0; i < blocks.Length;i++)
		{
			blocks[i].isKinematic = false;
		}

		for(int i = 0; i < blocks.Length;i++)
		{
			Vector2 pos = blocks[i].transform.position;
			pos.x += .5f;

			Vector2 dir = pos - hitPosition;
			// Force falls off with distance: with BreakForce 10, a block 2 units from the hit gets
			// a push of 5. Scaling x by 1.2 before normalizing tilts the push toward horizontal.
			float force = BreakForce / Vector2.Distance(pos,hitPosition);

			dir.x *= 1.2f;
			dir = dir.normalized * force;

			blocks[i].AddForce(dir,ForceMode2D.Impulse);
		}	
	}

	private void FadeOutBreak()
	{
		anim.SetTrigger("FadeOut");
	}

	private void FadeStepBreak()
	{
		anim.SetTrigger("FadeStep");
	}

	public void Replay()
	{
		collider.enabled = true;

		anim.SetTrigger("Restart");

		// Only physical breaks move the blocks, so only then are the velocities cleared and the
		// cached transforms restored. The blocks are made kinematic again so they hold still.
		if(mode == BreakMode.Physical)
		{
			for(int i = 0; i < blocks.Length;i++)
			{
				blocks[i].isKinematic = true;
				blocks[i].velocity = Vector2.zero;
				blocks[i].angularVelocity = 0;

				Transform blockTransform = blocks[i].transform;
				blockTransform.position = BlockTransforms[i].position;
				blockTransform.rotation = BlockTransforms[i].rotation;
				blockTransform.localScale = BlockTransforms[i].localScale;
			}
		}


	}

	private class StoreTransform
	{
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale;
		
		public StoreTransform(Vector3 pos,Quaternion q,Vector3 scale)
		{
			position = pos;
			rotation = q;
			localScale = scale;
		}
	}
}
