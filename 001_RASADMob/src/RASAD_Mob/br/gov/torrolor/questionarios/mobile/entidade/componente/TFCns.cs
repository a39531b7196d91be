/*
 * Masked text box for a CNS. When the box loses focus with 15 characters, it loads the patient's
 * record and pushes its field values into registered controls. The subscriber list, the current
 * patient and the saved form data are static, so every TFCns instance and every form shares them;
 * cleanSubscribers resets only the list. Controls register through the addSubscriber overloads,
 * each wrapping the control in an EventoSubscriber. executaEvtOnLostFocus calls setConteudo on
 * each subscriber in registration order and then refreshes parentForm.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QuestionariosTorroLor.br.gov.torrolor.questionarios.mobile.entidade;
using RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.container;

namespace RASAD_Mob.br.gov.torrolor.questionarios.mobile.entidade.componente;

public class TFCns : TextBoxMascarado
{
    public const string SUBTIPO_CNS = "cns";

    public Form? parentForm;

    public static List<EventoSubscriber> subscribers = new List<EventoSubscriber>();

    /// <summary>
    /// Last patient loaded, or the form-only values when no patient was found. The lost-focus
    /// handler reads it to carry typed values over to the next lookup.
    /// </summary>
    public static InfoPacienteVO? infoPaciente;

    // what the form put in before a patient was looked up (the device's CNES and team, a typed record number)
    private static InfoPacienteVO? infoFormulario;


    /// <summary>
    /// Replaces the list rather than clearing it, so controls of a previous form stop receiving
    /// values. infoPaciente and infoFormulario are kept.
    /// </summary>
    public static void cleanSubscribers()
    {
        subscribers = new List<EventoSubscriber>();
    }

    protected override void OnPaint(PaintEventArgs pe)
    {
        base.OnPaint(pe);
    }

    public void executaEvtOnLostFocus(object sender, EventArgs e)
    {
        // Nothing happens unless Text is exactly 15 characters long.
        if (Text.Length == 15)
        {
            InfoPacienteVO infoPacienteCns = DBHelper.getInstance().getInfoPacientePorCns(Text);
            // another patient looked up before gives this one none of its record, only what the form put in
            if (infoPaciente == null || infoPaciente.cns == string.Empty) infoFormulario = infoPaciente;
            else if (infoPaciente.cns != Text) infoPaciente = infoFormulario;
            if (infoPaciente != null && infoPacienteCns != null)
            {
                // Non-empty values typed on the form win over the stored ones for record number,
                // CNES and team code. For example, a typed record number replaces the database
                // one, while an empty one keeps it.
                infoPacienteCns.nuProntuario =
                    ((infoPaciente.nuProntuario != string.Empty)
                        ? infoPaciente.nuProntuario
                        : infoPacienteCns.nuProntuario);
                infoPacienteCns.cnes = ((infoPaciente.cnes != string.Empty) ? infoPaciente.cnes : infoPacienteCns.cnes);
                infoPacienteCns.codEquipe =
                    ((infoPaciente.codEquipe != string.Empty)
                        ? infoPaciente.codEquipe
                        : infoPacienteCns.codEquipe);
            }

            // Keeps infoPaciente non-null after any 15-character lookup, even when no patient is
            // found.
            if (infoPaciente == null) infoPaciente = new InfoPacienteVO();
            if (infoPacienteCns != null)
            {
                infoPaciente = infoPacienteCns;
                foreach (EventoSubscriber subscriber in subscribers) subscriber.setConteudo(infoPacienteCns);
                // parentForm must already be set when a patient is found. Invoke runs Update on
                // the form's UI thread.
                parentForm!.Invoke(parentForm.Update);
            }
        }
    }

    public static void addSubscriber(string nomeSubscriber, TFCnsSubscriber subscriber)
    {
        subscribers.Add(new EventoSubscriber(nomeSubscriber, subscriber));
    }

    public static void addSubscriber(string nomeSubscriber, RadioButton subscriber)
    {
        subscribers.Add(new EventoSubscriber(nomeSubscriber, subscriber));
    }

    public static void addSubscriber(string nomeSubscriber, DateTimePicker subscriber)
    {
        subscribers.Add(new EventoSubscriber(nomeSubscriber, subscriber));
    }

    public static void addSubscriber(string nomeSubscriber, TFRaca subscriber)
    {
        subscribers.Add(new EventoSubscriber(nomeSubscriber, subscriber));
    }

    public static void addSubscriber(string nomeSubscriber, TFEtniaIndigena subscriber)
    {
        subscribers.Add(new EventoSubscriber(nomeSubscriber, subscriber));
    }
}
