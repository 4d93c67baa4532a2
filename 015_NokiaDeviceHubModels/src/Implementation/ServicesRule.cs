/*
 * ServicesRule matches when any service name contains any value as a case-insensitive substring,
 * e.g. value audio matches AudioSink; empty Values or Services give false. NotServicesRule negates
 * that result.
 */
namespace Nokia.DeviceHub.Models.Implementation
{
    public class ServicesRule : Rule
    {
        public override bool Matches(ICapability capa)
        {
            foreach (var v in Values)
            {
                foreach (var s in capa.Services)
                {
                    if (s.ToLower().Contains(v.ToLower()))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }

    public class NotServicesRule : ServicesRule
    {        
        public override bool Matches(ICapability capa)
        {
            return !base.Matches(capa);
        }
    }
}
