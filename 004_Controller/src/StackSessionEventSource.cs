using System.Threading.Tasks;

/// <summary>
/// Keeps one StackSession at a time; Stop closes and drops the session while Start and the other
/// methods create or adopt one and open it.
/// </summary>
public class StackSessionEventSource : SessionEventSource
{
    protected StackSession m_Session;
    private string m_SessionArgument;

    public override StackSessionBase GetStackSession()
    {
        return m_Session;
    }

    public StackSessionEventSource(string argument = null)
    {
        m_SessionArgument = argument;
    }

    public override void Stop()
    {
        // Close runs before Dispose, and the field is cleared so a second call does nothing.
        if (m_Session != null)
        {
            m_Session.Close();
            m_Session.Dispose();
            m_Session = null;
        }
    }

    public override void Start()
    {
        // Any existing session is closed and disposed before a new one replaces the field.
        m_Session?.Close();
        m_Session?.Dispose();
        m_Session = new StackSession(m_SessionArgument);
        if (m_Session != null)
        {
            activeState = true;
            m_Session.Open();
        }
    }

    public override async Task StartAsync()
    {
        m_Session?.Close();
        m_Session?.Dispose();
        m_Session = new StackSession(m_SessionArgument);
        if (m_Session != null)
        {
            activeState = true;
            await m_Session.OpenAsync();
        }
    }

    public override void StartSession(StackSessionBase session)
    {
        // A session that is not a StackSession leaves the field null and activeState unchanged.
        m_Session = session as StackSession;
        if (m_Session != null)
        {
            activeState = true;
            m_Session.Open();
        }
    }

    public override async Task StartSessionAsync(StackSessionBase session)
    {
        m_Session = session as StackSession;
        if (m_Session != null)
        {
            activeState = true;
            await m_Session.OpenAsync();
        }
    }
}
