/*
 * Input processor that calibrates a stick's rest position from its first reading inside an
 * expected window, then remaps raw values into a centered range of -1 to 1 with a small dead zone.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class PQStickProcessor : InputProcessor<Vector2>
{
    /// <summary>
    /// A neutral.x of negative infinity marks the stick as uncalibrated; Process tests for this
    /// with &lt;= -10.
    /// </summary>
    Vector2 neutral = new Vector2(float.NegativeInfinity, 0.88f), max = new Vector2(-0.26f, 0.22f), min = new Vector2(0.44f, -0.47f);

    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    static void Initialize()
    {
        // Register processor at runtime.
        // You don't have to do this statically like this.
        InputSystem.RegisterProcessor<PQStickProcessor>();
    }

    /// <summary>
    /// Until a reading falls inside InExpectedRange, values pass through unchanged; the first
    /// reading that does becomes neutral and is remapped in the same call.
    /// </summary>
    public override Vector2 Process(Vector2 value, InputControl control)
    {
        if (neutral.x <= -10 && InExpectedRange(value))
        {
            neutral = value;
        }
        else if (neutral.x <= -10)
        {
            return value;
        }

        return ProcessJoystickValue(value);
    }

    bool InExpectedRange(Vector2 value)
    {
        return value.y > 0.85f && value.y < 0.95f && value.x > -0.95f && value.x < -0.85f;
    }

    /// <summary>
    /// Each axis shifts values on the far side of neutral by 2, then scales them linearly so that
    /// neutral maps to 0 and max maps to 1. Example: with neutral.y at 0.9, a y of 0.9 gives
    /// 0.9/(0.22-0.9) + (-0.9)/(0.22-0.9) = 0, and a y of 0.22 gives 1.
    /// </summary>
    Vector2 ProcessJoystickValue(Vector2 value)
    {
        Vector2 copy = value;

        if (copy.y > neutral.y)
        {
            copy.y -= 2;
        }

        if (copy.y > 0)
        {
            copy.y *= 1f / (max.y - neutral.y);
            copy.y += (0 - neutral.y) / (max.y - neutral.y);
        }
        else if (copy.y < 0)
        {
            copy.y *= 1f / ((-2 + neutral.y) - min.y);
            copy.y += (+2 - neutral.y) / ((-2 + neutral.y) - min.y);
        }

        if (copy.x < neutral.x)
        {
            copy.x += 2;
        }

        if (copy.x < 0)
        {
            copy.x *= 1f / (max.x - neutral.x);
            copy.x += (0 - neutral.x) / (max.x - neutral.x);
        }
        else if (copy.x > 0)
        {
            copy.x *= 1f / (max.x - neutral.x);
            copy.x += (0 - (neutral.x + 2)) / (max.x - neutral.x);
        }


        copy.y = Mathf.Clamp(copy.y, -1, 1);
        copy.x = Mathf.Clamp(copy.x, -1, 1);

        // The threshold is 0.03² + 0.03² = 0.0018, so any result shorter than about 0.042 becomes
        // zero.
        if (copy.sqrMagnitude < new Vector3(0.03f, 0.03f).sqrMagnitude)
        {
            copy = Vector2.zero;
        }
        return copy;
    }
}
