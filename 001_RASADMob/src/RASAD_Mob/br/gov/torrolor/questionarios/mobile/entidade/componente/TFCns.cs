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
