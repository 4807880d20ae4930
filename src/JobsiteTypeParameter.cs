using Sirenix.OdinInspector;
/// <summary>
/// The jobsite type chosen on the third quick lift page.
/// </summary>
public class JobsiteTypeParameter : AbstractParameter
{
    public int jobsiteType;
    public JobsiteTypeParameter()
    {

    }

    public JobsiteTypeParameter(int jobsiteType)
    {
        this.jobsiteType = jobsiteType;
    }
}
