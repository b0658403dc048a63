namespace FocusLynx_Commander
{
    /// <summary>The colour schemes ColorChangingControls can apply.</summary>
    enum ColorModes
    {
        Default,
        NightMode
    }

    /// <summary>Raised by a FocuserControl when its focuser connects.</summary>
    internal delegate void FocuserConnected(object sender, FocuserFirmwareVersion ffv);
}
