/*
 * Builds a static about screen in code: a heading, a rights line and a long legal notice, stacked
 * vertically and wrapped in a scroll view. The page also sets its own title.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GenericApp.ContentPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public class PageAbout : ContentPage
    {
        public PageAbout()
        {
            // A verbatim string keeps the line breaks and blank lines of the notice as written,
            // including the blank line at its start, so the label shows the paragraphs as separate
            // blocks.
            const string legalText = @"
Informacion Privilegiada/Confidencial puede contenerse en esta Aplicación Móvil, si usted no es el destinatario indicado para hacer uso de esta no deberá utilizarla!.

Esta empresa recaba, utiliza, almacena o transfiere sus datos, para llevar a cabo lo siguiente:

-Enviar y recibir información relacionada con el control y administración de solicitudes de viáticos. 

Asimismo le informamos que sus datos personales serán conservados y tratados únicamente por el tiempo necesario, a fin de cumplir con las finalidades descritas.

JALRAREL implementará las medidas de seguridad, técnicas, administrativas y físicas, necesarias para proteger sus datos personales y evitar su daño, pérdida, alteración, destrucción o el uso, acceso o tratamiento no autorizado. Únicamente el personal autorizado, que ha cumplido y observado los correspondientes requisitos de confidencialidad, podrá participar en el tratamiento de sus datos personales. El personal autorizado tiene prohibido permitir el acceso de personas no autorizadas y utilizar sus datos personales para fines distintos a los establecidos en el presente Aviso de Privacidad.

Esta empresa se reserva el derecho de efectuar, en cualquier momento, modificaciones o actualizaciones al presente aviso de privacidad con el objetivo de incorporar novedades, políticas internas, así como requerimientos para la prestación u ofrecimiento de nuestros bienes y servicios. Dichas modificaciones estarán disponibles a través de la página de Internet (...)

La información contenida en esta applicación móvil y sus anexos es confidencial, podría constituir información privilegiada y su no divulgación está protegida por la ley. Dicha información está dirigida únicamente a su(s) destinatario(s). Si usted no es el destinatario a quién esta comunicación va dirigida, en este acto se le notifica que cualquier uso, incluyendo sin limitarse a la diseminación, distribución, divulgación o copia de este mensaje y sus anexos está estrictamente prohibida. Si usted no es el destinatario de esta comunicación, le rogamos nos lo notifique inmediatamente y la desinstale de su dispositivo móvil. 

Agradecemos su atención.
";
            // Children are added in display order: the heading, then the rights line, then the
            // notice.
            var layout = new StackLayout();
            // The heading alone sets an explicit black text color and the largest font size; the
            // other labels use the default color.
            layout.Children.Add(new Label
            {
                Text = "JALRAREL Sistema de Inventarios ver 1.0.0",
                FontSize = 20,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.Black
            });
            layout.Children.Add(new Label
            {
                Text = "Derechos reservados 2018",
                FontSize = 18,
                FontAttributes = FontAttributes.Bold
            });
            layout.Children.Add(new Label
            {
                Text = legalText,
                FontSize = 18
            });

            // The notice is taller than a phone screen, so the stack is wrapped in a scroll view;
            // a bare stack would cut off the lower paragraphs.
            var scrollView = new ScrollView
            {
                Content = layout
            };

            Content = scrollView;
            // Title is shown only where a navigation bar or tab hosts this page.
            Title = "Acerca de esta App";
        }
    }
}
