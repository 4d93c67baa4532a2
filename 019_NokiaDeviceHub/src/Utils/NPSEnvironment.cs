namespace Nokia.DeviceHub.Utils
{
    //--Only two environments QA and PROD
    public enum NPSEnvironment
    {
        PROD,
        QA
    }
}
