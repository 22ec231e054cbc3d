// The nature of the report (standalone or consolidated) found in the last instance that was read.
public static class ReportDatabase
{
    public static ReportFactory.BuildMode blb;
}
