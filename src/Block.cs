using UnityEngine;
using DG.Tweening;

/// <summary>
/// One block of the stack. The transform's origin is the top of its shape; the shape child carries
/// the turn, so falling (a Translate of the transform) and turning never mix.
/// </summary>
public class Block : MonoBehaviour
{
    // 모양의 대칭 각도 (예: 사각형 90)
    public float fittingAngle = 90f;

    // 모양의 높이
    public float height = 1f;

    public Transform shape;
    public Renderer topRenderer;
    public Renderer sideRenderer;
    public Creature creature;
    public FittingLine fittingLine;
    public FittingLine fittingLine2;

    public BlockStatus currentStatus = BlockStatus.Active;

    private float rotation;

    // Tint that play lerps between grey and the fitting highlight; the skin colours stay apart.
    private Color color = Color.grey;

    // 회전 비율 (블락마다 다르게)
    public float RotationRatio { get; set; } = 1f;

    // 이 블락에 끼워진 블락
    public Block Child { get; private set; }

    public float Rotation
    {
        get { return rotation; }
        set
        {
            rotation = value;
            shape.localEulerAngles = new Vector3(0, rotation, 0);
        }
    }

    public Color Color
    {
        get { return color; }
        set { color = value; }
    }

    public float FitGuideAlpha
    {
        get { return fittingLine.alpha; }
        set { fittingLine.alpha = value; }
    }

    public float TopPosition
    {
        get { return transform.position.y; }
    }

    public float Height
    {
        get { return height; }
    }

    public Material topMaterial
    {
        get { return topRenderer.material; }
    }

    public int ChildBlockCount
    {
        get
        {
            int count = 0;
            for (Block block = Child; block != null; block = block.Child)
            {
                count++;
            }
            return count;
        }
    }

    public void Movement(float speed)
    {
        Rotation += speed * RotationRatio * Time.deltaTime;
    }

    // Fits when the turns, plus offset, differ by a multiple of this block's fitting angle to within
    // threshold degrees.
    public bool CheckFitting(Block other, float threshold, float offset)
    {
        float difference = Mathf.Repeat(other.Rotation - Rotation + offset, fittingAngle);
        return difference <= threshold || difference >= fittingAngle - threshold;
    }

    // The turn that brings other to the nearest fitting multiple.
    public Vector3 GetNearestFittingAngle(Block other)
    {
        float difference = Mathf.Repeat(other.Rotation - Rotation, fittingAngle);
        return new Vector3(0, difference < fittingAngle / 2f ? -difference : fittingAngle - difference, 0);
    }

    public void ApplyBlockSkin(BlockSkinItemData item)
    {
        topRenderer.material.color = item.topColor;
        sideRenderer.material.color = item.sideColor;
    }

    // The seated block goes under this one, which then carries it.
    public void AddChild(Block block)
    {
        block.transform.parent = transform;
        Child = block;
    }

    public Block GetLastBlock()
    {
        Block block = this;
        while (block.Child != null)
        {
            block = block.Child;
        }
        return block;
    }

    public void Destroy()
    {
        Block parentBlock = transform.parent != null ? transform.parent.GetComponent<Block>() : null;
        if (parentBlock != null && parentBlock.Child == this)
        {
            parentBlock.Child = null;
        }
        Destroy(gameObject);
    }

    public void YoyoMovement(float amount, float duration, float delay)
    {
        transform.DOLocalMoveY(amount, duration).SetRelative().SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo).SetDelay(delay);
    }

    // Moves the shape only; the tween's target is the block, so DOTween.Kill(block) stops it.
    public Tweener DOBlockOffsetY(float endValue, float duration, bool snapping = false)
    {
        return shape.DOLocalMoveY(endValue, duration, snapping).SetTarget(this);
    }
}
