namespace OblaLio.Api.V4
{
    using OblaLio.Collections;

	/// <summary>
	/// Creates API wrappers for a class of subjects.
	/// </summary>
	/// <typeparam name="TSubject">The type of the subject.</typeparam>
	/// <typeparam name="TWrapper">The type of the wrapper.</typeparam>
    internal class WrapperFactory<TSubject, TWrapper>
		where TSubject : class
		where TWrapper : class
	{
        #region Extension management

        /// <summary>
        /// Static, so creators are shared by every factory with the same type arguments.
        /// </summary>
        private static readonly ExtensionManager<TSubject, WrapperCreator<TSubject, TWrapper>> manager =
            new ExtensionManager<TSubject, WrapperCreator<TSubject, TWrapper>>();

        public void AddCreator(WrapperCreator<TSubject, TWrapper> creator)
        {
            manager.AddExtension(creator);
        }

        #endregion

		#region Factory methods

		/// <summary>
		/// Creates an API wrapper for the subject.
		/// </summary>
		/// <param name="subject">The subject.</param>
		/// <returns>The API wrapper, or null if subject is null.</returns>
		public TWrapper CreateWrapper(TSubject subject)
		{
			if (subject == null) return default(TWrapper);
			WrapperCreator<TSubject, TWrapper> creator = manager.GetExtension(subject);
			// A missing creator or a null wrapper is an internal error, because only a null
			// subject may give a null result.
			if (creator == null) throw new InternalErrorException();
			TWrapper wrapper = creator.CreateWrapper(subject);
			if (wrapper == null) throw new InternalErrorException();
			return wrapper;
		}

		#endregion
	}

	/// <summary>
	/// Creates API wrappers for a class of subjects.
	/// </summary>
	/// <typeparam name="TSubject">The type of the subject.</typeparam>
	/// <typeparam name="TWrapper">The type of the wrapper.</typeparam>
    internal class ReusableWrapperFactory<TSubject, TWrapper> : WrapperFactory<TSubject, TWrapper>
        where TSubject : class
        where TWrapper : class
    {
        /// <summary>
        /// A dictionary of all the subjects that have had wrappers created for them.
        /// </summary>
        private readonly WeakDictionary<TSubject, TWrapper> subjectToWrapper
            = new WeakDictionary<TSubject, TWrapper>(CompactionPolicy.Gentle, 100);

        #region Factory methods

        /// <summary>
        /// Creates an API wrapper for the subject.
        /// </summary>
        /// <param name="subject">The subject.</param>
        /// <returns>The API wrapper, or null if subject is null.</returns>
        public new TWrapper CreateWrapper(TSubject subject)
        {
            if (subject == null) return default(TWrapper);

            TWrapper wrapper;
            // Locks so that concurrent calls for one subject share a single wrapper.
            lock (this.subjectToWrapper)
            {
                // Reuses the cached wrapper or builds one with the base factory; entries are held
                // weakly, so wrappers that nobody holds may be dropped.
                wrapper = this.subjectToWrapper.DemandValue(subject,
                                                            delegate { return base.CreateWrapper(subject); });
            }

            return wrapper;
        }

        public void AddWrapper(TSubject subject, TWrapper wrapper)
        {
            // Registers an existing wrapper so that later calls for this subject return it instead
            // of creating a new one.
            lock (this.subjectToWrapper)
            {
                this.subjectToWrapper.Add(subject, wrapper);
            }
        }
        #endregion
    }
}
