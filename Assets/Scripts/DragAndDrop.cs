/*
 * Lets a UI card be dragged and dropped onto another card to swap slots. OnPress turns the card's
 * collider off while it is held and calls Drop on release. The first OnDrag after a press records
 * the card's parent and local position, lifts it under DragDropRoot.root, raises its sprite depth
 * and hides shadows. Later OnDrag calls move it by the scaled delta. Drop either swaps parents and
 * slot numbers with the card under the pointer and fires m_OnDragDrop, or puts the card back where
 * the drag began.
 */
using UnityEngine;

public class DragAndDrop : MonoBehaviour
{
    public delegate void OnDragDrop(int slot1, int slot2);

    private Transform mTrans;
    private Vector3 mLocalPosition;
    private bool mIsDragging;

    /// <summary>
    /// Slot number of this card; -1 means no slot, and the callback is skipped while either slot is
    /// -1.
    /// </summary>
    public int m_Slot = -1;
    private int m_srcSlot = -1;

    private Transform mParent;
    private int depth;

    public OnDragDrop m_OnDragDrop;

    private float widthScale;
    private float heightScale;


    void Awake()
    {
        mTrans = transform;
    }

    // Use this for initialization
    void Start()
    {
        // Turns screen pixels into a 640x960 layout, e.g. Screen.width 1280 gives 0.5, so a
        // 10-pixel drag moves the card 5 units.
        widthScale = 640f / Screen.width;
        heightScale = 960f / Screen.height;
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void Drop()
    {
        Collider col = UICamera.lastHit.collider;
        // scriptDrag is null when nothing was hit, so the condition below also covers a release
        // over empty space.
        DragAndDrop scriptDrag = col != null ? col.gameObject.GetComponent<DragAndDrop>() : null;

        if (col != null && col.gameObject != gameObject && scriptDrag != null)
        {
            // Trades slots: dragging slot 2 onto slot 5 leaves this card at 5, the other at 2, and
            // calls m_OnDragDrop(2, 5).
            m_Slot = scriptDrag.m_Slot;
            mTrans.parent = scriptDrag.transform.parent;
            // mParent is the parent saved at drag start, so the displaced card moves into the
            // dragged card's old place and tweens to its origin over 0.5 s, while this card snaps
            // to the origin at once.
            scriptDrag.transform.parent = mParent;
            iTween.MoveTo(scriptDrag.gameObject,
                iTween.Hash("islocal", true, "position", new Vector3(0f, 0f, 0f), "time", 0.5f));
            scriptDrag.m_Slot = m_srcSlot;

            mTrans.localPosition = new Vector3(0, 0, 0);

            // depth is one field, so every Sprite child gets back the depth of the last Sprite
            // read in OnDrag.
            int childCount = mTrans.GetChildCount();
            for (int i = 0; i < childCount; ++i)
            {
                Transform t = mTrans.GetChild(i).FindChild("Sprite");
                if (t)
                {
                    UISprite sprite = t.GetComponent<UISprite>();
                    if (sprite)
                    {
                        sprite.depth = depth;
                    }
                }
                Transform t1 = mTrans.GetChild(i).FindChild("CardShadow");
                if (t1)
                {
                    UISprite sprite1 = t1.GetComponent<UISprite>();
                    if (sprite1)
                    {
                        sprite1.enabled = true;
                    }
                }
            }

            if (m_OnDragDrop != null)
            {
                if (m_Slot != -1 && m_srcSlot != -1)
                {
                    m_OnDragDrop(m_srcSlot, m_Slot);
                }
            }

            BattleSceneUI battleSceneUI = Globals.Instance.GUIListener.battleSceneUI;
            if (battleSceneUI != null)
            {
                battleSceneUI.SandboxRestraintShow();
            }

            // Clearing mParent means a later release with no drag started falls through both
            // branches.
            mParent = null;
        }
        else if (mParent != null)
        {
            mTrans.parent = mParent;
            mTrans.localPosition = mLocalPosition;
            int childCount = mTrans.GetChildCount();
            for (int i = 0; i < childCount; ++i)
            {
                Transform t = mTrans.GetChild(i).FindChild("Sprite");
                if (t)
                {
                    UISprite sprite = t.GetComponent<UISprite>();
                    if (sprite)
                    {
                        sprite.depth = depth;
                    }
                }
                Transform t1 = mTrans.GetChild(i).FindChild("CardShadow");
                if (t1)
                {
                    UISprite sprite1 = t1.GetComponent<UISprite>();
                    if (sprite1)
                    {
                        sprite1.enabled = true;
                    }
                }
            }

            BattleSceneUI battleSceneUI = Globals.Instance.GUIListener.battleSceneUI;
            if (battleSceneUI != null)
            {
                battleSceneUI.SandboxRestraintShow();
            }
        }

        // Sends CheckParent to this object and its children; DontRequireReceiver avoids an error
        // when none handles it.
        BroadcastMessage("CheckParent", SendMessageOptions.DontRequireReceiver);
    }

    private void OnDrag(Vector2 delta)
    {
        // In NGUI's numbering IDs above -2 are touches and the left mouse button.
        if (enabled && UICamera.currentTouchID > -2)
        {
            if (mIsDragging == false)
            {
                mIsDragging = true;
                mParent = mTrans.parent;
                mLocalPosition = mTrans.localPosition;
                // The drag root holds the card while it moves, outside its slot's hierarchy.
                mTrans.parent = DragDropRoot.root;

                DragAndDrop drag = transform.GetComponent<DragAndDrop>();
                if (drag != null)
                {
                    m_srcSlot = drag.m_Slot;
                }

                int childCount = mTrans.GetChildCount();
                for (int i = 0; i < childCount; ++i)
                {
                    Transform t = mTrans.GetChild(i).FindChild("Sprite");
                    if (t)
                    {
                        UISprite sprite = t.GetComponent<UISprite>();
                        if (sprite)
                        {
                            // Saves the sprite's depth for Drop to restore, then draws it at 10
                            // above the other cards.
                            depth = sprite.depth;
                            sprite.depth = 10;
                        }
                    }
                    Transform t1 = mTrans.GetChild(i).FindChild("CardShadow");
                    if (t1)
                    {
                        UISprite sprite1 = t1.GetComponent<UISprite>();
                        if (sprite1)
                        {
                            sprite1.enabled = false;
                        }
                    }
                }

                Vector3 v3 = mTrans.localPosition;
                // z of 10 is set on the card's position under the drag root.
                v3.z = 10;
                mTrans.localPosition = v3;

                BattleSceneUI battleSceneUI = Globals.Instance.GUIListener.battleSceneUI;
                if (battleSceneUI != null)
                {
                    battleSceneUI.SandboxRestraintShow();
                }

                mTrans.BroadcastMessage("CheckParent", SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                // Screen delta scaled by the factors set in Start.
                Vector2 pos = new Vector2(delta.x * widthScale, delta.y * heightScale);
                mTrans.localPosition += (Vector3) pos;
            }
        }
    }

    private void OnPress(bool isPressed)
    {
        if (enabled)
        {
            // Reset on both press and release, so each new press starts a new drag on its first
            // OnDrag.
            mIsDragging = false;
            Collider col = collider;

            if (col != null)
                col.enabled = !isPressed;

            if (!isPressed)
            {
                Drop();
            }
        }
    }
}
