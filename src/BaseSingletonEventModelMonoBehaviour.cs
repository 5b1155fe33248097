/*
 * Holds a lazily created singleton of T and a registry of event listeners keyed by int. Plain
 * handlers and data handlers live in separate tables, and string event names are turned into keys
 * with GetHashCode. A dispatch builds one CEvent and runs the data handlers first, then the plain
 * ones. Each handler runs only if CEvent.canBeDisptached accepts that handler's Target.
 */
using UnityEngine;
using System.Collections.Generic;
using UnionAssets.FLE;

/// <summary>
/// MVC構築のためのイベントをもったベース
/// </summary>
public class BaseSingletonEventModelMonoBehaviour<T> : IDispatcher where T : new() 
{  

	/// <summary>
	/// T needs only a public parameterless constructor and need not derive from this class. The
	/// first read creates it with new T(), outside any scene.
	/// </summary>
	public static T Instance
	{
	    get
	    {
            if (instance == null)
            {
                instance = new T();
            }

            return instance;
		}
	}

    protected static T instance;

    /// <summary>
    /// Maps an event key to its handlers in the order they were added. A key stays in the table
    /// only while its list is non-empty.
    /// </summary>
    private Dictionary<int, List<EventHandlerFunction>> listners = new Dictionary<int, List<EventHandlerFunction>>();

    private Dictionary<int, List<DataEventHandlerFunction>> dataListners = new Dictionary<int, List<DataEventHandlerFunction>>();

	public virtual void Initialize()
	{
		
	}
	
	/**
     * 通常のイベント登録
     * @param eventName
     * @param handler
     * 
     */
    public void addEventListener(string eventName, EventHandlerFunction handler){
		
		// A name and an int ID whose value equals that name's hash land on the same key. A null
		// name throws here, before anything is registered.
		addEventListener(eventName.GetHashCode(),handler,eventName);
    }

    /**
     * 通常のイベント登録
     * @param eventID
     * @param handler
     * 
     */
    public void addEventListener(int eventID, EventHandlerFunction handler){
		
		addEventListener(eventID,handler,eventID.ToString());
    }

    /**
     * 汎用イベント登録
     * @param eventID
     * @param handler
     * @param eventGraphName
     * 
     */
    private void addEventListener(int eventID, EventHandlerFunction handler, string eventGraphName)
    {
        if(!listners.ContainsKey(eventID)){
			List<EventHandlerFunction> l = new List<EventHandlerFunction>();
			l.Add(handler);
			listners.Add(eventID,l);
        } else {
			// Duplicates are not checked, so a handler added twice is stored twice and runs twice
			// per dispatch.
			listners[eventID].Add(handler);
		}
    }


    /**
     * 通常のデータ付き登録
     * 
     * @param eventName
     * @param handler
     */
    public void addEventListener(string eventName, DataEventHandlerFunction handler){
    	
    	addEventListener(eventName.GetHashCode(),handler,eventName);
    }

    /**
     * 通常のデータ付き登録
     * 
     * @param eventID
     * @param handler
     */
    public void addEventListener(int eventID, DataEventHandlerFunction handler){
    	
    	addEventListener(eventID,handler,eventID.ToString());
    }

    /**
     * 汎用のデータ付き登録
     * 
     * @param eventID
     * @param handler
     * @param eventGraphName
     */
    private void addEventListener(int eventID, DataEventHandlerFunction handler, string eventGraphName)
    {
        if(!dataListners.ContainsKey(eventID)){
			List<DataEventHandlerFunction> l = new List<DataEventHandlerFunction>();
			l.Add(handler);
			dataListners.Add(eventID,l);
        } else {
			dataListners[eventID].Add(handler);
        }
    }

    public void removeEventListener(string eventName, EventHandlerFunction handler){
    	
    	removeEventListener(eventName.GetHashCode(),handler,eventName);
    }

    public void removeEventListener(int eventID,EventHandlerFunction handler){
    	
    	removeEventListener(eventID,handler,eventID.ToString());
    }

    public void removeEventListener(int eventID, EventHandlerFunction handler, string eventGraphName)
    {
		if(listners.ContainsKey(eventID)){
        	List<EventHandlerFunction> l = listners[eventID] ;
	        // List.Remove drops only the first matching entry, so a handler added twice needs two
	        // removals.
	        l.Remove(handler);
			
			// Removing the emptied list keeps ContainsKey false for keys with no handlers, which
			// lets dispatch skip them.
			if(l.Count == 0){
				listners.Remove(eventID);
			}
		}
    }

    public void removeEventListener(string eventName, DataEventHandlerFunction handler){
    	
    	removeEventListener(eventName.GetHashCode(),handler,eventName);
    }

    public void removeEventListener(int eventID,DataEventHandlerFunction handler){
    	
    	removeEventListener(eventID,handler,eventID.ToString());
    }

    public void removeEventListener(int eventID, DataEventHandlerFunction handler, string eventGraphName)
    {
		if(dataListners.ContainsKey(eventID)){
        	List<DataEventHandlerFunction> l = dataListners[eventID] ;
	        l.Remove(handler);
			
			if(l.Count == 0){
				dataListners.Remove(eventID);
			}
		}
    }

    /// <summary>
    /// The dispatchEvent and dispatch overloads route to the same private dispatch. Events without
    /// data carry null.
    /// </summary>
    public void dispatchEvent(string eventName){
    	
    	dispatch(eventName.GetHashCode(),null,eventName);
    }

    public void dispatchEvent(string eventName, System.Object data){
    	
    	dispatch(eventName.GetHashCode(),data,eventName);
    }

    public void dispatchEvent(int eventID){
    	// Int IDs reach CEvent with an empty name, because no name is known for them.
    	dispatch(eventID,null,"");
    }

    public void dispatchEvent(int eventID, System.Object data){
    	dispatch(eventID,data,"");
    }

    public void dispatch(string eventName){
    	
    	dispatch(eventName.GetHashCode(),null,eventName);
    }

    public void dispatch(string eventName, System.Object data){
    	
    	dispatch(eventName.GetHashCode(),data,eventName);
    }

    public void dispatch(int eventID){
    	
    	dispatch(eventID,null,"");
    }

    public void dispatch(int eventID, System.Object data){
    	dispatch(eventID,data,"");
    }

    private void dispatch(int eventID, System.Object data, string eventName){
		CEvent e = new CEvent(eventID, eventName, data, this);
		
		
		// Data handlers for a key always run before plain handlers for the same key.
		if(dataListners.ContainsKey(eventID)){
			// Handlers run from a copy of the list, so one that adds or removes listeners during
			// dispatch does not change this loop.
			List<DataEventHandlerFunction> arr = cloenArray(dataListners[eventID]);
			int len = arr.Count;
			for(int i = 0; i <len ;i ++){
				if(e.canBeDisptached(arr[i].Target) == true){
					arr[i](e);
				}
			}
		}
		
		
		if(listners.ContainsKey(eventID)){
			List<EventHandlerFunction> arr = cloenArray(listners[eventID]);

			
			int len = arr.Count;
			for(int i = 0; i <len ;i ++){
				if(e.canBeDisptached(arr[i].Target) == true){
					arr[i].Invoke();
				}
			}
		}
    }

    /// <summary>
    /// Empties both tables in one call; handlers must be registered again before they receive
    /// events.
    /// </summary>
    public void clearEvents(){
		listners.Clear();
		dataListners.Clear();
    }

    private List<EventHandlerFunction> cloenArray(List<EventHandlerFunction> list){
		List<EventHandlerFunction> arr = new List<EventHandlerFunction>();
		int	len = list.Count;
		for(int i = 0; i < len; i ++){
			arr.Add(list[i]);
		}
		return arr;
    }

    private List<DataEventHandlerFunction> cloenArray(List<DataEventHandlerFunction> list){
		List<DataEventHandlerFunction> arr = new List<DataEventHandlerFunction>();
		int len = list.Count;
		for(int i = 0; i < len; i ++){
			arr.Add(list[i]);
		}
		return arr;
    }
}
