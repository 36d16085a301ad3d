namespace Jalrono.Net
{
    public partial class Property
    {
        /// <summary>Fires OnPropertyChanged (any change, including the activation state).</summary>
        protected void raise_OnPropertyChanged(Property xProperty) { PropertyEventHandler t = OnPropertyChanged; if (t != null) { t(xProperty); } }

        /// <summary>Fires OnPropertyActivated (Active changed from false to true).</summary>
        protected void raise_OnPropertyActivated(Property xProperty) { PropertyEventHandler t = OnPropertyActivated; if (t != null) { t(xProperty); } }

        /// <summary>Fires OnPropertyDeactivated (Active changed from true to false).</summary>
        protected void raise_OnPropertyDeactivated(Property xProperty) { PropertyEventHandler t = OnPropertyDeactivated; if (t != null) { t(xProperty); } }
    }
}
