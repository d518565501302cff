using UnityEngine;
using UnityEngine.UI;

public class AnimationScript : MonoBehaviour
{
	private Animator anim;

 public GameObject abc;

	// Use this for initialization
	void Start ()
  {
    anim = GetComponent<Animator>();
  }
	
	// Update is called once per frame
	void Update ()
  {
  }

  /// <summary>
  /// Runs every physics step for each overlapping collider, so Play is called repeatedly while the
  /// car stays.
  /// </summary>
  void OnTriggerStay(Collider col)

  {
      // Colliders without a BusStop component count as outside a stop.
      if (col.GetComponent<BusStop>())

      {
        print("DoorOpen");
        anim.enabled = true;
        anim.Play("DoorOpen");

      }

      else

      {
       anim.enabled = true;
       anim.Play("DoorClose");
       print("DoorClose");


      }


     }
    }
