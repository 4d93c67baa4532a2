namespace Nokia.Service.Media.Types.Radio
{
    /// <summary>
    /// A discovery station (a mix) offered by the service.
    /// </summary>
    public interface IGarvaToStation : IRadioStation
    {
    }
}
