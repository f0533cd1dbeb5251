/*
 * At start, sets the capacity from the animal type, then cross-fades to a randomly picked idle
 * clip played at a random speed.
 */
using UnityEngine;

public class AnimalAIHandler : MonoBehaviour {

    public eLOADER mAnimal;

    [SerializeField]
    Animation _animation;
 
    [SerializeField]
    int i_TotalIdleClips;
    [SerializeField]
    AnimationClip[] _IdleClips;

    [HideInInspector]
    public int mi_AnimalCapacity = 0;
    [SerializeField]
    bool isFencedArea = false;	

	/// <summary>
	/// None sets 0, Hen 10 and Cow 50; any other type leaves the field unchanged.
	/// </summary>
	void SetAnimalCapacity()
    {
        switch (mAnimal)
        {
            case eLOADER.None:
                mi_AnimalCapacity = 0;
                break;
            case eLOADER.Hen:
                mi_AnimalCapacity = 10;
                break;
            case eLOADER.Cow:
                mi_AnimalCapacity = 50;
                break;
        }
    }


    void SetAnimationForCharacter()
      {	 
	 // The integer upper bound is exclusive, so indexes run 0 to i_TotalIdleClips - 1, and that
	 // count must not exceed the length of _IdleClips.
	 int _randmAnimIndex = Random.Range(0, i_TotalIdleClips);
     AnimationClip _randmClip = _IdleClips[_randmAnimIndex];
	 _animation.CrossFade(_randmClip.name);
     // Both float bounds are inclusive.
     float _randomSpeed = Random.Range(0.5f, 1.5f);
     _animation[_randmClip.name].speed = _randomSpeed;
     }

    // Use this for initialization
    void Start () {

        SetAnimalCapacity();

        SetAnimationForCharacter();
	}
	
	// Update is called once per frame
	void Update () {

        if (isFencedArea)
        {
            
        }
	
	}
}
