using System;
using System.Globalization;
using Xamarin.Forms;
using GenericApp.Models;

namespace GenericApp.Code
{
    /// <summary>
    /// Bound to a whole request: the colour of its status label, by ESTATUS_SOLICITUD as the
    /// lists show it.
    /// </summary>
    public class SelectedToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch ((value as SolicitudModel)?.ESTATUS_SOLICITUD)
            {
                case "CAPTURA": return Color.OrangeRed;
                case "VALIDAR":
                case "SOLICITUD EN PROCESO DE AUTORIZACION": return Color.Blue;
                case "APROBADA": return Color.Green;
                case "DEPOSITADA": return COLORS.StrongColor;
                case "CERRADA": return Color.Gray;
                default: return Color.Black;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
