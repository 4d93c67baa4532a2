using Nokia.InAppAnalytics.Internal.Constants;
using Nokia.InAppAnalytics.Internal.Validation;

namespace Nokia.InAppAnalytics
{
  /// <summary>
  /// An <see cref="Analytics"/> means to supply the telephony related, immutable, properties to the UIEP/Analytics SDK.
  /// </summary>
  public class AnalyticsTelephonyProperties
  {
    private string homeMcc;
    private string homeMnc;
    private string cellMcc;
    private string cellMnc;

    /// <summary>
    /// Initializes a new instance of the AnalyticsTelephonyProperties.
    /// </summary>
    /// <param name="homeMcc">The subscriber (i.e. SIM’s) country's Mobile Country Code. Can be null.</param>
    /// <param name="homeMnc">The subscriber (i.e. SIM’s) country's Mobile Network Code. Can be null.</param>
    /// <param name="cellMcc">The cellular country's Mobile Country Code. Can be null.</param>
    /// <param name="cellMnc">The cellular country's Mobile Network Code. Can be null.</param>
    public AnalyticsTelephonyProperties(string homeMcc = null, string homeMnc = null, string cellMcc = null, string cellMnc = null)
    {
      // Each setter validates the combined pair, so assigning the MCC first checks it alone before
      // the MNC is set.
      this.HomeMcc = homeMcc;
      this.HomeMnc = homeMnc;
      this.CellMcc = cellMcc;
      this.CellMnc = cellMnc;
    }

    /// <summary>
    /// The subscriber's (i.e. SIM's) "home" country's home Mobile Country Code.
    /// </summary>
    public string HomeMcc
    {
      get
      {
        return this.homeMcc;
      }

      set
      {
        // The field is stored before validation, so a value that fails validation has already been
        // written.
        this.homeMcc = value;
        string val = HomeMccMnc;
        // The limit applies to the joined MCC and MNC, for example "123"+"45" gives 5 characters,
        // not to each part alone.
        ApiStringValidation.Validate(ref val, false, ApiLimitationConstants.MAXIMUM_MCCMNC_LENGTH, false);
      }
    }

    /// <summary>
    /// The subscriber's (i.e. SIM's) "home" country's home Mobile Network Code.
    /// </summary>
    public string HomeMnc
    {
      get
      {
        return this.homeMnc;
      }

      set
      {
        this.homeMnc = value;
        string val = HomeMccMnc;
        ApiStringValidation.Validate(ref val, false, ApiLimitationConstants.MAXIMUM_MCCMNC_LENGTH, false);
      }
    }

    /// <summary>
    /// The "visited" country's Mobile Country Code; can be empty.
    /// </summary>
    public string CellMcc
    {
      get
      {
        return this.cellMcc;
      }

      set
      {
        this.cellMcc = value;
        string val = CellMccMnc;
        ApiStringValidation.Validate(ref val, false, ApiLimitationConstants.MAXIMUM_MCCMNC_LENGTH, false);
      }
    }

    /// <summary>
    /// The "visited" country's Mobile Network Code; can be empty.
    /// </summary>
    public string CellMnc
    {
      get
      {
        return this.cellMnc;
      }

      set
      {
        this.cellMnc = value;
        string val = CellMccMnc;
        ApiStringValidation.Validate(ref val, false, ApiLimitationConstants.MAXIMUM_MCCMNC_LENGTH, false);
      }
    }

    internal string HomeMccMnc
    {
      get
      {
        // Null parts count as empty, so the join never sees null; both null gives an empty string.
        return string.Join(string.Empty,
          null != this.homeMcc ? this.homeMcc : string.Empty,
          null != this.homeMnc ? this.homeMnc : string.Empty);
      }
    }

    internal string CellMccMnc
    {
      get
      {
        return string.Join(string.Empty,
          null != this.cellMcc ? this.cellMcc : string.Empty,
          null != this.cellMnc ? this.cellMnc : string.Empty);
      }
    }
  }
}
