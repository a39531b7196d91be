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

    public static InfoPacienteVO? infoPaciente;

    // what the form put in before a patient was looked up (the device's CNES and team, a typed record number)
    private static InfoPacienteVO? infoFormulario;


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
        if (Text.Length == 15)
        {
            InfoPacienteVO infoPaciente2 = DBHelper.getInstance().getInfoPacientePorCns(Text);
            // another patient looked up before gives this one none of its record, only what the form put in
            if (infoPaciente == null || infoPaciente.cns == string.Empty) infoFormulario = infoPaciente;
            else if (infoPaciente.cns != Text) infoPaciente = infoFormulario;
            if (infoPaciente != null && infoPaciente2 != null)
            {
                infoPaciente2.nuProntuario =
                    ((infoPaciente.nuProntuario != string.Empty)
                        ? infoPaciente.nuProntuario
                        : infoPaciente2.nuProntuario);
                infoPaciente2.cnes = ((infoPaciente.cnes != string.Empty) ? infoPaciente.cnes : infoPaciente2.cnes);
                infoPaciente2.codEquipe =
                    ((infoPaciente.codEquipe != string.Empty)
                        ? infoPaciente.codEquipe
                        : infoPaciente2.codEquipe);
            }

            if (infoPaciente == null) infoPaciente = new InfoPacienteVO();
            if (infoPaciente2 != null)
            {
                infoPaciente = infoPaciente2;
                foreach (EventoSubscriber subscriber in subscribers) subscriber.setConteudo(infoPaciente2);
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
