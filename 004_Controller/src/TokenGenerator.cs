/// <summary>
/// Hands out values under a lock: the first call returns 2, and passing the upper limit wraps to 0,
/// so limit 3 yields 2, 3, 0, 1, 2.
/// </summary>
internal class TokenGenerator
{
    private int m_Current;
    private object m_Lock;
    private int m_UpperLimit;

    public TokenGenerator(int upperLimit)
    {
        m_Current = 1;
        m_Lock = new object();
        m_UpperLimit = upperLimit;
    }

    public int NextValue()
    {
        lock (m_Lock)
        {
            m_Current++;
            if (m_Current > m_UpperLimit)
            {
                m_Current = 0;
            }
            return m_Current;
        }
    }
}
