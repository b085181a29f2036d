/*
 * Declares two contracts. The first covers a register entry's name, address, length, unit and
 * priority. The second covers controls that refresh a register selection, request communication
 * through an event and take its result back.
 */
using System;
using System.Windows;

namespace Main_App
{
    internal interface IPropertyGridCommonComplete
    {
        string Name { set; get; }     // 기본
        uint Address { set; get; }
        ushort Length { set; get; }
        NumberOfBytes UnitOfLength { set; get; }
        Communication_Priorty Priorty { set; get; }      // CUSTOM
        bool AutoRunning { set; get; }
    }

    public interface IRegDividedUpdate_Control
    {
        RegisterVariables selected_items { get; set; }
        Communication_Priorty subUpdate_priorty { get; set; }

        void subRegItem_Refresh(RegisterVariables newItems);

        event EventHandler Evt_RegUpdate_CommunicationRequest;

        /// <summary>
        /// extendedInfo is null when the caller leaves it out.
        /// </summary>
        RegisterVariables SetResultOfCommunication(EventArgs arg, object extendedInfo = null);
    }
}
