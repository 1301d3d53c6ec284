/*
 * Holds one short-lived stroke: its drawing settings, a deque of points and timers. CheckPoint
 * rejects points too close to the newest stored one, AddPoint appends without checking, and
 * UpdateStatus advances the life timer.
 */
using Nito;
using UnityEngine;

internal class PaintLine
{
    public bool IsDead;

    public float lifeTimer;

    public float dequeTimer;
    public int DrawRadius = 4;
    public Color DrawColor = Color.red;
    public float TimeToLive = 1f;
    public float RemoveTime = 0.01f;
    public int DistanceToInterpolate = 4;

    public Deque<Vector3> mousePositions = new Deque<Vector3>();

    /// <summary>
    /// Arguments are in order: radius, colour, lifetime in seconds, seconds per removed point, and
    /// interpolation spacing.
    /// </summary>
    public PaintLine(int radius, Color color, float TTL, float time, int maxDistance)
    {
        this.DrawRadius = radius;
        this.DrawColor = color;
        this.TimeToLive = TTL;
        this.RemoveTime = time;
        this.DistanceToInterpolate = maxDistance;

        dequeTimer = 0;
        lifeTimer = 0;
        IsDead = false;
    }

    public bool CheckPoint(Vector3 pos)
    {
        if (mousePositions.Count > 0)
        {
            //this compare
            Vector3 dist = pos - mousePositions.PeekFromBack();

            // Twice the radius keeps circles from overlapping: with radius 4, points less than 8
            // units apart are rejected.
            if (dist.magnitude < (2 * DrawRadius))
                return false;
        }

        return true;
    }

    public bool AddPoint(Vector3 pos)
    {
        mousePositions.AddToBack(pos);
        return true;
    }

    /// <summary>
    /// Returns true only on the frame the lifetime runs out; after that IsDead stays set and later
    /// calls return false.
    /// </summary>
    public bool UpdateStatus()
    {
        if (!IsDead)
        {
            lifeTimer += Time.deltaTime;
            if (lifeTimer >= TimeToLive)
            {
                IsDead = true;
                return true;
            }
        }
        return false;
    }
}
