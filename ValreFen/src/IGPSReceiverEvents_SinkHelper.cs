/*
 * Implements IGPSReceiverEvents by handing each call to a delegate kept in a public field. Each of
 * the twelve methods checks its own field. When the field is set, it calls the delegate with the
 * arguments unchanged and in the same order. When the field is null, the call does nothing. Code
 * that wants a callback stores or combines a delegate into the matching field, and the internal
 * constructor starts every field null and the cookie at zero.
 */
namespace ValreFen
{

/// <summary>
/// FHidden hides the class from type-library browsers, and ClassInterfaceType.None gives COM no
/// generated class interface, so COM reaches it only through IGPSReceiverEvents.
/// </summary>
[System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
[System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
public sealed class IGPSReceiverEvents_SinkHelper : IGPSReceiverEvents
{
    /// <summary>
    /// A null field means no subscriber. Because the fields are public, plain assignment replaces
    /// every earlier handler, while += keeps them.
    /// </summary>
    public  IGPSReceiverEvents_NewPositionEventHandler m_NewPositionDelegate;

    public  IGPSReceiverEvents_NewConstellationInformationEventHandler m_NewConstellationInformationDelegate;

    public  IGPSReceiverEvents_NewCourseAndSpeedEventHandler m_NewCourseAndSpeedDelegate;

    public  IGPSReceiverEvents_NewBatteryLevelEventHandler m_NewBatteryLevelDelegate;

    public  IGPSReceiverEvents_NewPDOPEventHandler m_NewPDOPDelegate;

    public  IGPSReceiverEvents_NewGPSStatusEventHandler m_NewGPSStatusDelegate;

    public  IGPSReceiverEvents_NewDGPSStatusEventHandler m_NewDGPSStatusDelegate;

    public  IGPSReceiverEvents_NewErrorEventHandler m_NewErrorDelegate;

    public  IGPSReceiverEvents_NewDGPSSourceEventHandler m_NewDGPSSourceDelegate;

    public  IGPSReceiverEvents_NewHDOPEventHandler m_NewHDOPDelegate;

    public  IGPSReceiverEvents_NewExternalSourceStatusEventHandler m_NewExternalSourceStatusDelegate;

    public  IGPSReceiverEvents_NewAntennaStatusEventHandler m_NewAntennaStatusDelegate;

    public  System.Int32 m_dwCookie;

    /// <summary>
    /// The position object is passed on as the same reference. If several handlers are combined in
    /// the delegate, they run one after another, and an exception from any of them stops the rest
    /// and propagates to the caller of NewPosition.
    /// </summary>
    public  void NewPosition(GPSPosition a)
    {
        if (m_NewPositionDelegate != null)
        {
            m_NewPositionDelegate(a);
            return;
        }
    }

    public  void NewConstellationInformation(GPSConstellation a)
    {
        if (m_NewConstellationInformationDelegate != null)
        {
            m_NewConstellationInformationDelegate(a);
            return;
        }
    }

    /// <summary>
    /// Both doubles go through in the order received, so the handler's first parameter gets a and
    /// its second gets b.
    /// </summary>
    public  void NewCourseAndSpeed(System.Double a, System.Double b)
    {
        if (m_NewCourseAndSpeedDelegate != null)
        {
            m_NewCourseAndSpeedDelegate(a, b);
            return;
        }
    }

    public  void NewBatteryLevel(BatteryLevel a, System.Double b, System.Double c)
    {
        if (m_NewBatteryLevelDelegate != null)
        {
            m_NewBatteryLevelDelegate(a, b, c);
            return;
        }
    }

    public  void NewPDOP(System.Double a)
    {
        if (m_NewPDOPDelegate != null)
        {
            m_NewPDOPDelegate(a);
            return;
        }
    }

    /// <summary>
    /// The code and string are forwarded as they are; a null string reaches the handler as null,
    /// since nothing here checks it.
    /// </summary>
    public  void NewGPSStatus(GPSStatusCode a, System.String b)
    {
        if (m_NewGPSStatusDelegate != null)
        {
            m_NewGPSStatusDelegate(a, b);
            return;
        }
    }

    public  void NewDGPSStatus(DGPSStatusCode a, System.String b)
    {
        if (m_NewDGPSStatusDelegate != null)
        {
            m_NewDGPSStatusDelegate(a, b);
            return;
        }
    }

    public  void NewError(GPSReceiverErrorCode a, System.String b)
    {
        if (m_NewErrorDelegate != null)
        {
            m_NewErrorDelegate(a, b);
            return;
        }
    }

    public  void NewDGPSSource(DGPSStatusSource a, System.String b)
    {
        if (m_NewDGPSSourceDelegate != null)
        {
            m_NewDGPSSourceDelegate(a, b);
            return;
        }
    }

    public  void NewHDOP(System.Double a)
    {
        if (m_NewHDOPDelegate != null)
        {
            m_NewHDOPDelegate(a);
            return;
        }
    }

    /// <summary>
    /// Both arguments are enums passed on without range checks, so a value outside the declared
    /// members still reaches the handler.
    /// </summary>
    public  void NewExternalSourceStatus(DGPSSourceType a, ExternalSourceStatusCode b)
    {
        if (m_NewExternalSourceStatusDelegate != null)
        {
            m_NewExternalSourceStatusDelegate(a, b);
            return;
        }
    }

    public  void NewAntennaStatus(AntennaStatusCode a, System.String b)
    {
        if (m_NewAntennaStatusDelegate != null)
        {
            m_NewAntennaStatusDelegate(a, b);
            return;
        }
    }

    /// <summary>
    /// Being internal, only code in this assembly creates the sink. Every field ends at its
    /// default, so each callback does nothing until a delegate is attached.
    /// </summary>
    internal IGPSReceiverEvents_SinkHelper()
    {
        m_dwCookie = 0;
        m_NewPositionDelegate = null;
        m_NewConstellationInformationDelegate = null;
        m_NewCourseAndSpeedDelegate = null;
        m_NewBatteryLevelDelegate = null;
        m_NewPDOPDelegate = null;
        m_NewGPSStatusDelegate = null;
        m_NewDGPSStatusDelegate = null;
        m_NewErrorDelegate = null;
        m_NewDGPSSourceDelegate = null;
        m_NewHDOPDelegate = null;
        m_NewExternalSourceStatusDelegate = null;
        m_NewAntennaStatusDelegate = null;
    }
}
}
