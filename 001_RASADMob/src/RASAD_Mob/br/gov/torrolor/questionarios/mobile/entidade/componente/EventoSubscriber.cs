/*
 * Binds one form control to a named patient field and copies that field's value into the control.
 * Each constructor sets nomeSubscriber and exactly one control field. setConteudo picks its branch
 * by testing those fields for non-null in a fixed order: radio button, date picker, TFRaca,
 * TFEtniaIndigena, then the TFCns subscriber. Values are read from InfoPacienteVO.valoresCampos
 * under the upper-cased name, so keys there are expected in upper case.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.componente;

public class EventoSubscriber
{
    public DateTimePicker? dtSubscriber;

    public TFEtniaIndigena? etniaIndigenaSubscriber;

    /// <summary>
    /// Field key, always upper-cased before lookup, so its own case does not matter.
    /// </summary>
    public string nomeSubscriber;

    public RadioButton? rbSubscriber;

    public TFRaca? racaSubscriber;

    public TFCnsSubscriber? subscriber;

    public EventoSubscriber(string nome, TFCnsSubscriber subs)
    {
        nomeSubscriber = nome;
        subscriber = subs;
    }

    public EventoSubscriber(string nome, RadioButton rb)
    {
        nomeSubscriber = nome;
        rbSubscriber = rb;
    }

    public EventoSubscriber(string nome, DateTimePicker dt)
    {
        nomeSubscriber = nome;
        dtSubscriber = dt;
    }

    public EventoSubscriber(string nome, TFRaca raca)
    {
        nomeSubscriber = nome;
        racaSubscriber = raca;
    }

    public EventoSubscriber(string nome, TFEtniaIndigena ei)
    {
        nomeSubscriber = nome;
        etniaIndigenaSubscriber = ei;
    }

    public void setConteudo(InfoPacienteVO info)
    {
        if (rbSubscriber != null)
        {
            // A missing key leaves the control unchanged in every branch.
            if (info.valoresCampos.ContainsKey(nomeSubscriber.ToUpper()))
            {
                var hashConteudo = info.valoresCampos[nomeSubscriber.ToUpper()];
                // A null value checks the button. Otherwise a full match, or a match on the first
                // letter of the button text alone, checks it, ignoring case. For example, Text
                // "Masculino" is checked for value "m" and unchecked for value "F".
                if (hashConteudo == null || rbSubscriber.Text.ToUpper() == hashConteudo.ToUpper() ||
                    string.Equals(rbSubscriber.Text.ToUpper().Substring(0, 1), hashConteudo.ToUpper()))
                {
                    rbSubscriber.Checked = true;
                    return;
                }

                rbSubscriber.Checked = false;
                return;
            }
        }
        else if (dtSubscriber != null)
        {
            // A null, empty or whitespace value leaves the picker's date as it is. Any other value
            // must be day/month/four-digit year with two-digit day and month, or ParseExact throws
            // FormatException.
            if (info.valoresCampos.ContainsKey(nomeSubscriber.ToUpper()) &&
                info.valoresCampos[nomeSubscriber.ToUpper()] != null &&
                info.valoresCampos[nomeSubscriber.ToUpper()].Trim() != string.Empty)
            {
                dtSubscriber.Value = DateTime.ParseExact(info.valoresCampos[nomeSubscriber.ToUpper()],
                    "dd/MM/yyyy",
                    CultureInfo.InvariantCulture);
                return;
            }
        }
        else if (racaSubscriber != null)
        {
            if (info.valoresCampos.ContainsKey(nomeSubscriber.ToUpper()))
                racaSubscriber.Text = info.valoresCampos[nomeSubscriber.ToUpper()];
        }
        else if (etniaIndigenaSubscriber != null)
        {
            if (info.valoresCampos.ContainsKey(nomeSubscriber.ToUpper()))
                etniaIndigenaSubscriber.Text = info.valoresCampos[nomeSubscriber.ToUpper()];
        }
        else if (info.valoresCampos.ContainsKey(nomeSubscriber.ToUpper()))
        {
            // Reached only through the TFCnsSubscriber constructor, the one case left when the
            // other four control fields are null.
            subscriber!.Text = info.valoresCampos[nomeSubscriber.ToUpper()];
        }
    }
}
