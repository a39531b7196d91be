/*
 * Masked text box with an associated Label, whose subclasses turn the field text into the label's
 * text.
 */
using System;
using System.Windows.Forms;

namespace RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.componente
{
    public abstract class TFWithLabel : TextBoxMascarado
    {
        public Label lblAssociado;
        public abstract String getLabelValue(String txt);
    }
}
