	/// <summary>
	/// Contract for objects that can be activated, passivated and deleted, carrying a settable
	/// deletion delegate.
	/// </summary>
	public interface Activatable
	{
		DeletionDelegate DeletionDelegate {get;set;}
		void Activate();
		void Passivate();
		void Delete();
	}
