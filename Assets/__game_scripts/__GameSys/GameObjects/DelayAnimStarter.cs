/*
 * Wraps each direct child that has an Animation in a new parent at the same position, then adds a
 * DelayAnim to that child with a random start time and speed so copies of one clip play out of
 * step.
 */
using UnityEngine;
using ProjectM;

public class DelayAnimStarter : MonoBehaviour
{

    AnimationState boneAnimState;
    Animation childAnim;
    public float minAnimSpeed = 0.5f;
    public float maxAnimSpeed = 2f;
     

    void Awake()
    {
        
        for (int i = 0; i < transform.childCount; i++)
        {

            childAnim = transform.GetChild(i).gameObject.GetComponent<Animation>(); ;

            if (childAnim != null)
            {
                GameObject delayParentGo = new GameObject(transform.GetChild(i).name + "_Parent");

                delayParentGo.transform.parent=transform;
				delayParentGo.transform.position = transform.GetChild(i).position;

                transform.GetChild(i).parent = delayParentGo.transform;
                // Moving the child out shifts the next one into index i, so the index is
                // revisited; the new parents sit at the end and carry no Animation, so they are
                // skipped.
                i--;
    
                childAnim.playAutomatically = false;
                childAnim.Stop();


                boneAnimState = childAnim[childAnim.clip.name];
                DelayAnim da = delayParentGo.transform.GetChild(0).gameObject.AddComponent<DelayAnim>();

                da.animStartTime = UnityEngine.Random.Range(0, boneAnimState.length);
                da.animSpeed=UnityEngine.Random.Range(minAnimSpeed,maxAnimSpeed);
            }
        }
    }
}
