/*
 * Builds a migration-readiness report from a DOMDatabase and saves it as an HTML page with PNG
 * images. Create constructs the report and runs Load, which walks the database's report entities
 * twice. The first pass wraps and counts them, and the second sorts each one into a missing,
 * absent, invalid, warning or valid bucket while summing reference counts. Load then groups every
 * non-valid entity by solution complexity. Save reads these counters and groups to write the
 * summary and breakdown lists, pie charts drawn with ZedGraph, and a nested table whose rows
 * expand and collapse through an embedded script. Most percentages go through
 * GetReportSpecificPrecent, which rounds to two decimals and returns 0 when the total is not
 * positive.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Collections;
using System.Drawing.Imaging;
using System.Drawing;

using Gizmox.SoldeLia.Migration.Common.Properties;
using Gizmox.SoldeLia.Migration.Common;

using ZedGraph;

namespace Gizmox.SoldeLia.Migration.Common
{
    /// <summary>
    /// Represents a DOMDatabase report.
    /// </summary>
    internal class DOMDatabaseReport
    {
        // -------------------------------------------------------------------
        #region Fields

        private long mlngUniqueId;

        /// <summary>
        /// Contains the database that was used to generate this report.
        /// </summary>
        private readonly DOMDatabase mobjDatabase;

        /// <summary>
        /// Contains all the report lines from this report.
        /// </summary>
        private readonly List<DOMDatabaseReportEntity> mobjReportEntities =
            new List<DOMDatabaseReportEntity>();
        /// <summary>
        /// Contains the details of the report generator.
        /// </summary>
        private readonly DOMDatabaseReportDetails mobjDetails =
            new DOMDatabaseReportDetails();

        #region Total Entities

        /// <summary>
        /// Contains all the report entities for the application.
        /// </summary>
        private readonly List<DOMDatabaseReportEntity> mobjTotalReportEntities =
            new List<DOMDatabaseReportEntity>();
        /// <summary>
        /// Contains the number of report entities in the application.
        /// </summary>
        private int mintTotalReportEntitiesCount;
        /// <summary>
        /// Contaisn the number of references in the report.
        /// </summary>
        private int mintReportEntitiesReferenceCount;

        /// <summary>
        /// Maps report entities by database reprot entities.
        /// </summary>
        private readonly Dictionary<DOMDatabaseEntity, DOMDatabaseReportEntity> mobjReportEntitlesByDatabaseEntity =
            new Dictionary<DOMDatabaseEntity, DOMDatabaseReportEntity>();
        #endregion

        #region Valid Entities
        /// <summary>
        /// Entities that need no manual attention: common and code entities with none of the
        /// flagged traits, plus mapped source entities. Load never adds them to mobjReportEntities,
        /// so they are left out of the data table and the complexity grouping.
        /// </summary>
        private readonly List<DOMDatabaseReportEntity> mobjValidEntities =
            new List<DOMDatabaseReportEntity>();
        /// <summary>
        /// Contains the number of valid references in the report.
        /// </summary>
        private int mintValidEntitiesReferenceCount;
        #endregion
        #region Total Usages
        /// <summary>
        /// Contains the total number of source usages.
        /// </summary>
        private int mintTotalSourceUsagesCount;
        /// <summary>
        /// Contains the total number of source type usages.
        /// </summary>
        private int mintTotalSourceTypeUsagesCount;
        /// <summary>
        /// Contains the total number of source member usages.
        /// </summary>
        private int mintTotalSourceMemberUsagesCount;
        /// <summary>
        /// Contains the total number of source usages.
        /// </summary>
        private int mintTotalUsagesCount;
        #endregion
        #region Totla Source Usages
        /// <summary>
        /// Contains the number of total mapped source references in the report.
        /// </summary>
        private int mintTotalMappedSourceUsagesCount;
        /// <summary>
        /// Contains the number of total unmapped source references in the report.
        /// </summary>
        private int mintTotalUnmappedSourceUsagesCount;
        /// <summary>
        /// Contains the number of total unmapped source type references in the report.
        /// </summary>
        private int mintTotalUnmappedSourceTypeUsagesCount;
        /// <summary>
        /// Contains the number of total unmapped source member references in the report.
        /// </summary>
        private int mintTotalUnmappedSourceMemberUsagesCount;
        /// <summary>
        /// Contains the number of total unmapped types in the report.
        /// </summary>
        private int mintTotalUnmappedSourceTypesCount;
        /// <summary>
        /// Conaints the number of total unmapped members in the report.
        /// </summary>
        private int mintTotalUnmappedSourceMembersCount;
        #endregion
        #region Totals
        /// <summary>
        /// Contains the number of total entity types in the report.
        /// </summary>
        private int mintTotalTypesCount;
        /// <summary>
        /// Conaints the number of total entity members in the report.
        /// </summary>
        private int mintTotalMembersCount;
        #endregion

        #region Invalid Entities
        /// <summary>
        /// Entities counted as manual work: DllImport entities, code with problematic modal usage,
        /// and unmapped source entities. Their reference counts also feed ManualWorkPrecentage.
        /// </summary>
        private readonly List<DOMDatabaseReportEntity> mobjInvalidReportEntities =
            new List<DOMDatabaseReportEntity>();
        /// <summary>
        /// Contains the number of invalid references in the report.
        /// </summary>
        private int mintInvalidReportEntitiesReferenceCount;
        #endregion
        #region Warning entities
        /// <summary>
        /// Entities that need review but are not invalid: COM imports, file and registry access,
        /// and static fields in code. Their reference counts are added to the manual-work share
        /// together with the invalid ones.
        /// </summary>
        private readonly List<DOMDatabaseReportEntity> mobjWarningReportEntities =
            new List<DOMDatabaseReportEntity>();
        /// <summary>
        /// Contains the number of warning references in the report.
        /// </summary>
        private int mintWarningReportEntitiesReferenceCount;
        #endregion

        #region Absent entities
        /// <summary>
        /// Contains a list of entities which cannot be seen by the report generator.
        /// </summary>
        private readonly List<DOMDatabaseReportEntity> mobjAbsentReportEntities =
            new List<DOMDatabaseReportEntity>();
        /// <summary>
        /// Contains the number of absent references which could not be tracked.
        /// </summary>
        private int mintAbsentReportEntitiesReferenceCount;
        #endregion

        #region Missing Entities
        /// <summary>
        /// Contains the missing entities that are not referenced by the application.
        /// </summary>
        private readonly List<DOMDatabaseReportEntity> mobjMissingReferenceReportEntities =
            new List<DOMDatabaseReportEntity>();

        /// <summary>
        /// Contains a the number of missing references that are not referenced by the application.
        /// </summary>
        private int mintMissingReferenceReportEntitiesReferenceCount;
        #endregion

        /// <summary>
        /// Contais the client of the report generator.
        /// </summary>
        private readonly IDOMDatabaseReportClient mobjReportClient;
        /// <summary>
        /// Maps recommendations by solution complexities.
        /// </summary>
        private Dictionary<DOMSolutionComplexity, List<DOMDatabaseReportEntity>> mobjReportEntitiesBySolution 
            = new Dictionary<DOMSolutionComplexity, List<DOMDatabaseReportEntity>>();

        #endregion

        // -------------------------------------------------------------------
        #region Properties

        /// <summary>
        /// Gets a sorted list of report entities.
        /// </summary>
        public IEnumerable<DOMDatabaseReportEntity> ReportEntities
        {
            // Holds every categorized entity except the valid ones, in the order the second pass
            // of Load met them. It drives the data table and the complexity grouping.
            get { return mobjReportEntities; }
        }
        /// <summary>
        /// Gets the details of the report generator.
        /// </summary>
        public DOMDatabaseReportDetails Details
        {
            get { return mobjDetails; }
        }

        #region Total Relative Properties

        /// <summary>
        /// Gets all the report entities for the application.
        /// </summary>
        public IEnumerable<DOMDatabaseReportEntity> TotalReportEntities
        {
            // Every entity returned by the database, in the database's enumeration order; the
            // second pass of Load walks this list.
            get { return mobjTotalReportEntities; }
        }

        /// <summary>
        /// Sums the two reference counts that lower the report's accuracy. When the sum is above
        /// zero, RenderReportBraekdown adds the accuracy warning, and ReportAccuracy subtracts this
        /// sum's share from 100.
        /// </summary>
        public int TotalMissingAndAbsentEntitiesReferenceCount
        {
            get { return mintAbsentReportEntitiesReferenceCount + mintMissingReferenceReportEntitiesReferenceCount; }
        }

        /// <summary>
        /// Gets the number of report entities.
        /// </summary>
        public int TotalReportEntitiesCount
        {
            // Comes from the out parameter of GetReportEntities, not from counting the list, and
            // it also sets the progress range.
            get { return mintTotalReportEntitiesCount; }
        }
        /// <summary>
        /// Gets the number of references of the report entities.
        /// </summary>
        public int ReportEntitiesReferenceCount
        {
            // Sum of ReferenceCount over all entities, collected in the first pass of Load.
            get { return mintReportEntitiesReferenceCount; }
        }
        #endregion
        #region Valid Entities
        /// <summary>
        /// Gets a sorted list of valid entities.
        /// </summary>
        public IEnumerable<DOMDatabaseReportEntity> ValidEntities
        {
            get { return mobjValidEntities; }
        }
        /// <summary>
        /// Gets the amount of references in valid entities.
        /// </summary>
        public int ValidEntitiesReferenceCount
        {
            // Includes the references of mapped source entities as well as those of unflagged
            // common and code entities.
            get { return mintValidEntitiesReferenceCount; }
        }
        #endregion
        #region Total Usages Properties
        /// <summary>
        /// Gets the total number of source usages.
        /// </summary>
        public int TotalSourceUsagesCount
        {
            // Counts only entities that reach the source branch of Load, so missing, absent and
            // common entities are excluded even when they are sources.
            get { return mintTotalSourceUsagesCount; }
        }
        /// <summary>
        /// Gets the total number of source type usages.
        /// </summary>
        public int TotalSourceTypeUsagesCount
        {
            get { return mintTotalSourceTypeUsagesCount; }
        }
        /// <summary>
        /// Gets the total number of source member usages.
        /// </summary>
        public int TotalSourceMemberUsagesCount
        {
            get { return mintTotalSourceMemberUsagesCount; }
        }
        /// <summary>
        /// Gets the total number of source usages.
        /// </summary>
        public int TotalUsagesCount
        {
            // Sum of every entity's ReferenceCount in the second pass, whatever its category.
            get { return mintTotalUsagesCount; }
        }
        #endregion

        #region Total Source Usages Properties
        /// <summary>
        /// Gets the amount of mapped source references in the report.
        /// </summary>
        public int TotalMappedSourceUsagesCount
        {
            // Part of TotalSourceUsagesCount; together with the unmapped count it equals that
            // total.
            get { return mintTotalMappedSourceUsagesCount; }
        }
        /// <summary>
        /// Gets the amount of total unmapped source references in the report.
        /// </summary>
        public int TotalUnmappedSourceUsagesCount
        {
            get { return mintTotalUnmappedSourceUsagesCount; }
        }
        /// <summary>
        /// Gets the amount of total unmapped source type references in the report.
        /// </summary>
        public int TotalUnmappedSourceTypeUsagesCount
        {
            get { return mintTotalUnmappedSourceTypeUsagesCount; }
        }
        /// <summary>
        /// Gets the amount of total unmapped source member references in the report.
        /// </summary>
        public int TotalUnmappedSourceMemberUsagesCount
        {
            get { return mintTotalUnmappedSourceMemberUsagesCount; }
        }
        /// <summary>
        /// Gets the amount of total unmapped source types in the report.
        /// </summary>
        public int TotalUnmappedSourceTypesCount
        {
            // Counted in the first pass from the database entity's own IsSource and IsMapped
            // flags, before any categorization.
            get { return mintTotalUnmappedSourceTypesCount; }
        }
        /// <summary>
        /// Gets the amount of total unmapped source members in the report.
        /// </summary>
        public int TotalUnmappedSourceMembersCount
        {
            // Counts only unmapped source members whose declaring type is mapped.
            get { return mintTotalUnmappedSourceMembersCount; }
        }
        #endregion
        #region Total Properties
        /// <summary>
        /// Gets the amount of total entity types in the report.
        /// </summary>
        public int TotalTypesCount
        {
            // Denominator for the unmapped-types percentage in the breakdown; every entity counts
            // as either a type or a member here.
            get { return mintTotalTypesCount; }
        }
        /// <summary>
        /// Gets the amount of total entity members in the report.
        /// </summary>
        public int TotalMembersCount
        {
            get { return mintTotalMembersCount; }
        }
        #endregion

        #region Invalid Entities
        /// <summary>
        /// Gets a sorted list of invalid entities.
        /// </summary>
        public IEnumerable<DOMDatabaseReportEntity> InvalidReportEntities
        {
            get { return mobjInvalidReportEntities; }
        }
        /// <summary>
        /// Gets the amount of references in invalid entities.
        /// </summary>
        public int InvalidReportEntitiesReferenceCount
        {
            get { return mintInvalidReportEntitiesReferenceCount; }
        }
        #endregion

        #region Warning entities
        /// <summary>
        /// Gets a sorted list of warning entities.
        /// </summary>
        public List<DOMDatabaseReportEntity> WarningReportEntities
        {
            // Returns the list itself rather than a read-only view, so callers can change its
            // contents.
            get { return mobjWarningReportEntities; }
        }
        /// <summary>
        /// Gets the amount of references in warning entities.
        /// </summary>
        public int WarningReportEntitiesReferenceCount
        {
            get { return mintWarningReportEntitiesReferenceCount; }
        }
        #endregion

        #region Absent entities
        /// <summary>
        /// Gets a a sorted list of absent entities, entities the report generator could not track.
        /// </summary>
        public IEnumerable<DOMDatabaseReportEntity> AbsentReportEntities
        {
            get { return mobjAbsentReportEntities; }
        }
        /// <summary>
        /// Gets the amount of absent references which could not be tracked.
        /// </summary>
        public int AbsentReportEntitiesReferenceCount
        {
            get { return mintAbsentReportEntitiesReferenceCount; }
        }
        #endregion

        #region Missing Entities
        /// <summary>
        /// Gets a list of entities which are not referenced by the application.
        /// </summary>
        public IEnumerable<DOMDatabaseReportEntity> MissingReferenceReportEntities
        {
            get { return mobjMissingReferenceReportEntities; }
        }
        /// <summary>
        /// Gets a the amount of missing references that are not referenced by the application.
        /// </summary>
        public int MissingReferenceReportEntitiesReferenceCount
        {
            // Together with AbsentReportEntitiesReferenceCount this makes up
            // TotalMissingAndAbsentEntitiesReferenceCount.
            get { return mintMissingReferenceReportEntitiesReferenceCount; }
        }
        #endregion
        /// <summary>
        /// Gets the client of the report generator.
        /// </summary>
        internal IDOMDatabaseReportClient ReportClient
        {
            // May be null; the private Log and progress helpers check for that before every call.
            get { return mobjReportClient; }
        }

        #endregion

        // -------------------------------------------------------------------
        #region Constructors

        /// <summary>
        /// Initialzies an instance of this class.
        /// </summary>
        /// <param name="objDatabase">A database</param>
        /// <param name="objReportClient">The client of the report generator.</param>
        private DOMDatabaseReport(DOMDatabase objDatabase, IDOMDatabaseReportClient objReportClient)
        {

            // The constructor only stores its arguments; Create must call Load before any counter
            // or list holds data.
            this.mobjDatabase = objDatabase;
            // A null client is allowed and simply turns off logging and progress reporting.
            this.mobjReportClient = objReportClient;
        }

        #endregion

        // -------------------------------------------------------------------
        #region Public Properties

        /// <summary>
        /// Contains the database that was used in order to generate this report.
        /// </summary>
        public DOMDatabase Database
        {
            get { return mobjDatabase; }
        }
        #endregion
        // -------------------------------------------------------------------
        #region Private Utilities

        /// <summary>
        /// Logs a message.
        /// </summary>
        /// <param name="strMessage">A log message</param>
        private void Log(string strMessage)
        {
            // Logging is optional; without a client the message is dropped.
            if (this.mobjReportClient != null)
            {
                this.mobjReportClient.Log(strMessage);
            }
        }

        /// <summary>
        /// Sets the progress range values.
        /// </summary>
        /// <param name="intMinimumValue">Minimum scale value.</param>
        /// <param name="intMaximumValue">A maximum scale value.</param>
        private void SetProgressRange(int intMinimumValue, int intMaximumValue)
        {
            // Forwards the range only when a client is present; Load sets it once before its first
            // pass.
            if (this.mobjReportClient != null)
            {
                this.mobjReportClient.SetProgressRange(intMinimumValue, intMaximumValue);
            }
        }

        /// <summary>
        /// Sets the progress value.
        /// </summary>
        /// <param name="intProgress">A progress value according to ProgressRange</param>
        private void SetProgress(int intProgress)
        {
            // Progress values count up from zero across both passes of Load.
            if (this.mobjReportClient != null)
            {
                this.mobjReportClient.SetProgress(intProgress);
            }
        }

        #endregion

        // -------------------------------------------------------------------
        #region Internal Methods & Functions

        [ExcludeFromCodeCoverage]
        private void Load()
        {
            // Shared by both passes, so progress runs from 0 to twice the entity count.
            int intIndex = 0;

            this.Log("Loading report entities.");

            // The out parameter gives the total before enumeration starts, which lets the progress
            // range be set up front.
            IEnumerable<DOMDatabaseEntity> objReportEntities =
                this.Database.GetReportEntities(out mintTotalReportEntitiesCount);

            // Each entity advances progress once per pass. For example, 50 entities give a range
            // of 0 to 100: the first pass ends at 50 and the second at 100.
            this.SetProgressRange(0, mintTotalReportEntitiesCount * 2);

            foreach (DOMDatabaseEntity objEntity in objReportEntities)
            {

                this.Log(String.Format("Loading '{0}' report entity references.", objEntity.ToString()));

                // Each database entity is wrapped once here; the wrapper supplies the category
                // flags and reference counts used below.
                DOMDatabaseReportEntity objReportEntity = new DOMDatabaseReportEntity(objEntity);

                this.mintReportEntitiesReferenceCount += objReportEntity.ReferenceCount;

                this.mobjTotalReportEntities.Add(objReportEntity);
                // Dictionary.Add throws an ArgumentException if the database yields the same
                // entity twice; GetReportEntity later looks entities up here.
                this.mobjReportEntitlesByDatabaseEntity.Add(objEntity, objReportEntity);

                intIndex++;

                // First-pass progress: the value equals the number of entities wrapped so far.
                this.SetProgress(intIndex);

                // Uses the database entity's flags. An unmapped type is counted as a type; an
                // unmapped member is counted only when its declaring type is mapped, so members of
                // unmapped types are not added here.
                if (objEntity.IsSource && !objEntity.IsMapped)
                {
                    if (objReportEntity.IsType)
                    {
                        this.mintTotalUnmappedSourceTypesCount++;
                    }
                    else if (objReportEntity.IsDeclaringTypeMapped)
                    {
                        this.mintTotalUnmappedSourceMembersCount++;
                    }
                }

                // Every entity increments exactly one of these two totals, so their sum equals the
                // number of entities enumerated.
                if (objReportEntity.IsType)
                {
                    this.mintTotalTypesCount++;
                }
                else
                {
                    this.mintTotalMembersCount++;
                }
            }

            // Second pass over the list built above; categorizing here means every report entity
            // already exists in the lookup map.
            foreach (DOMDatabaseReportEntity objReportEntity in mobjTotalReportEntities)
            {
                this.Log(string.Format("Categorizing '{0}' report entity.", objReportEntity.ToString()));

                // Added before categorization, so every entity contributes to TotalUsagesCount,
                // valid ones included.
                this.mintTotalUsagesCount += objReportEntity.ReferenceCount;

                // --------------------------------
                // HANDLE MISSING REFERENCE ENTITIES
                // --------------------------------
                if (objReportEntity.IsMissingReference)
                {
                    // The branches below are tested in order and only the first match applies. An
                    // entity that is a missing reference is therefore never also counted as
                    // absent, common, source or code.
                    this.mobjMissingReferenceReportEntities.Add(objReportEntity);
                    this.mintMissingReferenceReportEntitiesReferenceCount += objReportEntity.ReferenceCount;
                    this.mobjReportEntities.Add(objReportEntity);
                }
                // --------------------------------
                // HANDLE ABSENT REFERENCE ENTITIES
                // --------------------------------
                else if (objReportEntity.IsMissing)
                {
                    // Absent entities are those flagged IsMissing but not IsMissingReference;
                    // their references lower ReportAccuracy.
                    this.mobjAbsentReportEntities.Add(objReportEntity);
                    this.mintAbsentReportEntitiesReferenceCount += objReportEntity.ReferenceCount;
                    this.mobjReportEntities.Add(objReportEntity);
                }
                // --------------------------------
                // HANDLE COMMON ENTITIES
                // --------------------------------
                else if (objReportEntity.IsCommon)
                {
                    // Order decides the bucket for common entities: DllImport makes an entity
                    // invalid before the COM, file or registry checks can make it a warning.
                    if (objReportEntity.IsDllImport)
                    {
                        this.mobjInvalidReportEntities.Add(objReportEntity);
                        this.mintInvalidReportEntitiesReferenceCount +=
                            objReportEntity.ReferenceCount;
                        this.mobjReportEntities.Add(objReportEntity);
                    }
                    else if (objReportEntity.IsComImport)
                    {
                        // COM imports are warnings, so their references count toward manual work
                        // but not toward the invalid total.
                        this.mobjWarningReportEntities.Add(objReportEntity);
                        this.mintWarningReportEntitiesReferenceCount +=
                            objReportEntity.ReferenceCount;
                        this.mobjReportEntities.Add(objReportEntity);
                    }
                    else if (objReportEntity.IsFileEntity)
                    {
                        this.mobjWarningReportEntities.Add(objReportEntity);
                        this.mintWarningReportEntitiesReferenceCount +=
                            objReportEntity.ReferenceCount;
                        this.mobjReportEntities.Add(objReportEntity);
                    }
                    else if (objReportEntity.IsRegistyEntity)
                    {
                        this.mobjWarningReportEntities.Add(objReportEntity);
                        this.mintWarningReportEntitiesReferenceCount +=
                            objReportEntity.ReferenceCount;
                        this.mobjReportEntities.Add(objReportEntity);
                    }
                    else
                    {
                        // Common entities with no flagged trait are valid and are deliberately not
                        // added to mobjReportEntities.
                        this.mobjValidEntities.Add(objReportEntity);
                        this.mintValidEntitiesReferenceCount +=
                            objReportEntity.ReferenceCount;
                    }
                }
                // --------------------------------
                // HANDLE SOURCE ENTITIES
                // --------------------------------
                else if (objReportEntity.IsSource)
                {
                    // Source usage totals are split by type or member before the mapping check, so
                    // mapped and unmapped sources both count here.
                    this.mintTotalSourceUsagesCount +=
                        objReportEntity.ReferenceCount;

                    if (objReportEntity.IsType)
                    {
                        this.mintTotalSourceTypeUsagesCount += objReportEntity.ReferenceCount;
                    }
                    else
                    {
                        this.mintTotalSourceMemberUsagesCount += objReportEntity.ReferenceCount;
                    }

                    // Mapped sources are valid and add to the mapped counter. Unmapped ones are
                    // invalid, add to the unmapped counters and are listed for the data table.
                    if (objReportEntity.IsMapped)
                    {
                        this.mobjValidEntities.Add(objReportEntity);
                        this.mintValidEntitiesReferenceCount +=
                            objReportEntity.ReferenceCount;
                        this.mintTotalMappedSourceUsagesCount +=
                            objReportEntity.ReferenceCount;
                    }
                    else
                    {
                        this.mobjInvalidReportEntities.Add(objReportEntity);
                        this.mintInvalidReportEntitiesReferenceCount +=
                            objReportEntity.ReferenceCount;
                        this.mintTotalUnmappedSourceUsagesCount +=
                            objReportEntity.ReferenceCount;

                        // The unmapped usages are split again by type or member. For example, an
                        // unmapped source member with 4 references adds 4 to
                        // TotalUnmappedSourceMemberUsagesCount.
                        if (objReportEntity.IsType)
                        {
                            this.mintTotalUnmappedSourceTypeUsagesCount +=
                                objReportEntity.ReferenceCount;
                        }
                        else
                        {
                            this.mintTotalUnmappedSourceMemberUsagesCount +=
                                objReportEntity.ReferenceCount;
                        }
                        // Added to mobjReportEntities only on the unmapped path; mapped sources
                        // stay out of the data table.
                        this.mobjReportEntities.Add(objReportEntity);
                    }
                }
                // --------------------------------
                // HANDLE CODE ENTITIES
                // --------------------------------
                else if (objReportEntity.IsCode)
                {
                    // Static fields are checked first, so a static field that is also a DllImport
                    // lands among the warnings rather than the invalid entities.
                    if (objReportEntity.IsStaticField)
                    {
                        this.mobjWarningReportEntities.Add(objReportEntity);
                        this.mintWarningReportEntitiesReferenceCount +=
                            objReportEntity.ReferenceCount;
                        this.mobjReportEntities.Add(objReportEntity);
                    }
                    else if (objReportEntity.IsProblematicModalCode)
                    {
                        this.mobjInvalidReportEntities.Add(objReportEntity);
                        this.mintInvalidReportEntitiesReferenceCount +=
                            objReportEntity.ReferenceCount;
                        this.mobjReportEntities.Add(objReportEntity);
                    }
                    else if (objReportEntity.IsDllImport)
                    {
                        this.mobjInvalidReportEntities.Add(objReportEntity);
                        this.mintInvalidReportEntitiesReferenceCount +=
                            objReportEntity.ReferenceCount;
                        this.mobjReportEntities.Add(objReportEntity);
                    }
                    else if (objReportEntity.IsComImport)
                    {
                        this.mobjWarningReportEntities.Add(objReportEntity);
                        this.mintWarningReportEntitiesReferenceCount +=
                            objReportEntity.ReferenceCount;
                        this.mobjReportEntities.Add(objReportEntity);
                    }
                    else
                    {
                        // Code entities without any flagged trait are valid and stay out of
                        // mobjReportEntities.
                        this.mobjValidEntities.Add(objReportEntity);
                        this.mintValidEntitiesReferenceCount +=
                            objReportEntity.ReferenceCount;
                    }
                }

                // Second-pass progress continues from the first-pass total, so it ends at twice
                // the entity count.
                intIndex++;
                this.SetProgress(intIndex);
            }

            #region Loading recommendations by complexity
            this.Log("Categorizing report entity complexities.");

            // Groups only the entities needing attention; valid ones never get a complexity
            // bucket.
            foreach (DOMDatabaseReportEntity objEntity in mobjReportEntities)
            {
                List<DOMDatabaseReportEntity> objRecommendations = null;

                // A bucket is created the first time a complexity is seen. The assignment and the
                // new list share one expression, so objRecommendations is ready for the Add below.
                if(!mobjReportEntitiesBySolution.TryGetValue(objEntity.SolutionComplexity, out objRecommendations))
                {
                    mobjReportEntitiesBySolution[objEntity.SolutionComplexity] =
                        objRecommendations = new List<DOMDatabaseReportEntity>();
                }
                objRecommendations.Add(objEntity);
            }
            #endregion

            // Load ends here; the report holds no more state changes except the id counter and any
            // lazily created entries in the lookup map.
            this.Log("Done generating report.");
        }
        #endregion
        // -------------------------------------------------------------------
        #region Methods & Functions

        /// <summary>
        /// Creates a new instance of <see cref="DOMDatabaseReport"/>.
        /// </summary>
        /// <param name="objDatabase">A "second" assembly database</param>
        /// <returns>A newly created report.</returns>
        [ExcludeFromCodeCoverage]
        internal static DOMDatabaseReport Create(DOMDatabase objDatabase, IDOMDatabaseReportClient objReportClient)
        {
            // The constructor is private, so Create is the only way to get a report, and every
            // report returned has been loaded.
            DOMDatabaseReport objReport = new DOMDatabaseReport(objDatabase, objReportClient);
            objReport.Load();
            return objReport;
        }

        /// <summary>
        /// Saves this report as HTML into a folder.
        /// </summary>
        /// <param name="strReportPath">A report folder path</param>
        /// <returns>The path of the HTML report file.</returns>
        public string Save(string strReportPath)
        {

            // CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists(strReportPath))
            {
                Directory.CreateDirectory(strReportPath);
            }
            // The HTML file always has the same name, and File.CreateText overwrites an existing
            // file, so saving twice into one folder replaces the page.
            string strHtmlFilePath = Path.Combine(strReportPath, "Report.htm");

            // Every write below goes to this writer in order; the images are written to separate
            // files in the same folder.
            StreamWriter objWriter = File.CreateText(strHtmlFilePath);
            #region Styles

            objWriter.WriteLine("<html><head>");

            objWriter.WriteLine(String.Format("<title>{0}</title>", Resources.ReportTitle_Main));
            objWriter.WriteLine(Resources.ReportStyle);

            // ToggleDisplay switches the element with the given id between hidden and shown. It
            // uses 'block' when document.all exists and 'table-row' otherwise, and swaps the '+'
            // or '-' text in the element whose id has '_Plus' appended. The row ids come from
            // GetUniqueId.
            objWriter.WriteLine("<script>");
            objWriter.WriteLine("function ToggleDisplay(strId){");
            objWriter.WriteLine("   var objRow = document.getElementById(strId);");
            objWriter.WriteLine("   if(objRow){");
            objWriter.WriteLine("       objRow.style.display = (objRow.style.display=='none')? (document.all?'block':'table-row'):'none';");
            objWriter.WriteLine("       var objPlusTab = document.getElementById(strId+'_Plus');");
            objWriter.WriteLine("       if(objPlusTab){");
            objWriter.WriteLine("           if (objPlusTab.innerHTML == '+')");
            objWriter.WriteLine("           {");
            objWriter.WriteLine("               objPlusTab.innerHTML = '-'");
            objWriter.WriteLine("           }");
            objWriter.WriteLine("           else");
            objWriter.WriteLine("           {");
            objWriter.WriteLine("               objPlusTab.innerHTML = '+'");
            objWriter.WriteLine("           }");
            objWriter.WriteLine("       }");
            objWriter.WriteLine("   }");
            objWriter.WriteLine("}");
            objWriter.WriteLine("</script>");

            objWriter.WriteLine("<head><body style='font-family:arial;'>");
            #endregion

            #region Draw Images' support
            // The logo images must sit next to the HTML file because the title row refers to them
            // by relative file name.
            SaveReportImagesToFolder(strReportPath);
            #endregion

            #region Render Title

            // Title table: the main title with its logo on the left and a second logo on the
            // right.
            objWriter.WriteLine("<table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">");
            objWriter.WriteLine(String.Format(
                "<tr><td align=\"left\" class=\"title_Main\"><img src=\"AssessmentToolWhiteLogo.png\"/><br />{0}<br /></td>",
                Resources.ReportTitle_Main));
            objWriter.WriteLine("<td width=\"646\" align=\"right\" class=\"CM_Logo\"><img src=\"CloudMoveWhiteLogo.png\" width=\"148\" height=\"49\" /></td></tr>");
            objWriter.WriteLine("<tr><td colspan=\"2\" class=\"title_Lead\" >The only automatic move from Client/Server to Web and Cloud</td></tr></table>");
            #endregion

            #region Render Report Details
            
            // Each section is a heading followed by a paragraph holding its content.
            objWriter.WriteLine(string.Format("<h1 class=\"title_Sec\"><u>{0}</u></h1>", Resources.ReportTitle_ReportDetails));
            objWriter.WriteLine("<p>");
            // Writes only the non-empty detail fields; with none set, the paragraph stays empty.
            RenderReportDetails(objWriter);
            objWriter.WriteLine("</p>");
            #endregion

            #region Render Summary

            objWriter.WriteLine(String.Format("<h1 class=\"title_Sec\"><u>{0}</u></h1>", Resources.ReportTitle_ReportSummary));
            objWriter.WriteLine("<p>");
            // Each chart is saved as its own PNG file with a fresh name and embedded through a
            // relative img tag.
            RenderPieImage(objWriter, strReportPath, SaveTotalApplicationReadinessGraph());
            RenderPieImage(objWriter, strReportPath, SaveWorkSegmentationGraph());
   
            objWriter.WriteLine("</p>");            
            #endregion

            #region Render Breakdown

            objWriter.WriteLine(String.Format("<h1 class=\"title_Sec\"><u>{0}</u></h1>", Resources.ReportTitle_Breakdown));
            objWriter.WriteLine("<p>");
            // The overload taking a StreamWriter wraps it in a new list renderer, so the list is
            // opened and closed within this section.
            RenderReportBraekdown(objWriter);

            objWriter.WriteLine("</p>");
            #endregion

            #region Render saving indicators

            objWriter.WriteLine("</p>");

            objWriter.WriteLine(string.Format("<h1 class=\"title_Sec\"><u>{0}</u></h1>", Resources.ReportTitle_SavingIndicators));
            objWriter.WriteLine("<p>");
            // Saving percentages use the complexity buckets that Load built from the non-valid
            // entities.
            RenderReportSavingIndicators(objWriter);

            objWriter.WriteLine("</p>");
            #endregion

            #region Report Data Table
            
            // The table gets ReportEntities, so only entities needing attention appear in it,
            // grouped by type.
            RenderReportDataTable(objWriter, ReportEntities, Resources.ReportTitle_ReportData);

            #endregion

            #region Styes 2
            objWriter.WriteLine("</body></html>");
            #endregion

            // Close also releases the file; the returned path points to a complete page only after
            // this.
            objWriter.Flush();
            objWriter.Close();

            return strHtmlFilePath;
        }

        private void RenderReportDetails(StreamWriter objWriter)
        {
            UnorderedListStreamRenderer objRenderer = new UnorderedListStreamRenderer(objWriter);

            // Each field is written only when it is non-empty, so the list holds between zero and
            // eight items.
            if (!String.IsNullOrEmpty(Details.FullName))
            {
                objRenderer.WriteItem(String.Format("Full Name: {0}", Details.FullName));
            }

            if (!String.IsNullOrEmpty(Details.Position))
            {
                objRenderer.WriteItem(String.Format("Position: {0}", Details.Position));
            }

            if (!String.IsNullOrEmpty(Details.Company))
            {
                objRenderer.WriteItem(String.Format("Company: {0}", Details.Company));
            }

            if (!String.IsNullOrEmpty(Details.Telephone))
            {
                objRenderer.WriteItem(String.Format("Telephone: {0}", Details.Telephone));
            }

            if (!String.IsNullOrEmpty(Details.Email))
            {
                objRenderer.WriteItem(String.Format("Email: {0}", Details.Email));
            }

            if (!String.IsNullOrEmpty(Details.Country))
            {
                objRenderer.WriteItem(String.Format("Country: {0}", Details.Country));
            }

            if (!String.IsNullOrEmpty(Details.ApplicationTypes))
            {
                objRenderer.WriteItem(String.Format("Application Types: {0}", Details.ApplicationTypes));
            }
            

            if (!String.IsNullOrEmpty(Details.Remarks))
            {
                // Remarks start on a new line inside the list item because they may be longer
                // text.
                objRenderer.WriteItem(String.Format("Remarks: <br/>{0}", Details.Remarks));
            }
           
            // Closes the <ul> only if at least one item opened it.
            objRenderer.Flush();
        }

        private void SaveReportImagesToFolder(string strReportPath )
        {
            Image objWhiteLogoImage = Properties.Resources.AssessmentToolWhiteLogo;
            // The logo files are rewritten on every Save into the chosen folder.
            objWhiteLogoImage.Save(Path.Combine(strReportPath, "AssessmentToolWhiteLogo.png"));

            Image objCloudMoveLogoImage = Properties.Resources.CloudMoveWhiteLogo;
            objCloudMoveLogoImage.Save(Path.Combine(strReportPath, "CloudMoveWhiteLogo.png"));
 
        }

        /// <summary>
        /// Renders report breakdown.
        /// </summary>
        /// <param name="objWriter">An unordered list stream writer</param>
        private void RenderReportBraekdown(StreamWriter objWriter)
        {
            // A fresh renderer per call means the list starts closed and is closed again by the
            // public overload's final Flush.
            RenderReportBraekdown(new UnorderedListStreamRenderer(objWriter));
        }

        /// <summary>
        /// Renders report saving indicators.
        /// </summary>
        /// <param name="objWriter">An unordered list stream writer</param>
        private void RenderReportSavingIndicators(StreamWriter objWriter)
        {
            // Same wrapping as the breakdown; the public overload ends the list itself by writing
            // standalone lines.
            RenderReportSavingIndicators(new UnorderedListStreamRenderer(objWriter));
        }

        /// <summary>
        /// Renders report saving indicators (which complexity did us good) into an HTML report.
        /// </summary>
        /// <param name="objULRenderer">An unordered list renderer</param>
        public void RenderReportSavingIndicators(UnorderedListRenderer objULRenderer)
        {
            // The manual share is invalid plus warning references over all categorized references;
            // the automatic share is its complement.
            double dblCompleteSourceCodeMigrationPrecent = ManualWorkPrecentage;
            double dblAutomaticSourceCodeMigrationPrecent = AutomaticWorkPrecentage;

            // A fixed ratio: 4.8 of 5, which is 96 percent.
            double dblAutomaticSourceCodeMigrationSavingPrecentage =
                GetReportSpecificPrecent(5, 4.8);

            double dblReportCount = mobjReportEntities.Count;
            double dblTotalReportCount = mobjTotalReportEntities.Count;
            // Item counts per complexity come from the buckets of non-valid entities; a missing
            // bucket counts as 0.
            double dblHighComplexityLinesOfCodes = GetManualWorkItemCount(DOMSolutionComplexity.High);
            double dblMediumComplexityLinesOfCodes = GetManualWorkItemCount(DOMSolutionComplexity.Medium);
            double dblLowComplexityLinesOfCodes = GetManualWorkItemCount(DOMSolutionComplexity.Low);
            double dblVeryLowComplexityLinesOfCodes = GetManualWorkItemCount(DOMSolutionComplexity.VeryLow);
            double dblTrivialComplexityLinesOfCodes = GetManualWorkItemCount(DOMSolutionComplexity.Trivial);

            // Each complexity's share of the entities needing attention. For example, 2 High out
            // of 10 entities gives 20.
            double dblHighComplexityPrecent = GetReportSpecificPrecent(dblReportCount, dblHighComplexityLinesOfCodes);
            double dblMediumComplexityPrecent = GetReportSpecificPrecent(dblReportCount, dblMediumComplexityLinesOfCodes);
            double dblLowComplexityPrecent = GetReportSpecificPrecent(dblReportCount, dblLowComplexityLinesOfCodes);
            double dblVeryLowComplexityPrecent = GetReportSpecificPrecent(dblReportCount, dblVeryLowComplexityLinesOfCodes);
            double dblTrivialComplexityPrecent = GetReportSpecificPrecent(dblReportCount, dblTrivialComplexityLinesOfCodes);

            // Fixed saving rates of 0, 20, 40, 60 and 80 percent for High through Trivial. Unknown
            // has no rate, so its share adds nothing to the weighted sum.
            double dblHighComplexitySavingPrecentage =
                GetReportSpecificPrecent(5, 0);
            double dblMediumComplexitySavingPrecentage =
                GetReportSpecificPrecent(5, 1);
            double dblLowComplexitySavingPrecentage =
                GetReportSpecificPrecent(5, 2);
            double dblVeryLowComplexitySavingPrecentage =
                GetReportSpecificPrecent(5, 3);
            double dblTrivialComplexitySavingPrecentage =
                GetReportSpecificPrecent(5, 4);

            // Calculates the precentage of project complexity based on the number of various work items of the project.
            double dblProjectComplexityPrecentage = dblReportCount > 0
                ? (dblHighComplexitySavingPrecentage * dblHighComplexityPrecent +
                dblMediumComplexitySavingPrecentage * dblMediumComplexityPrecent +
                dblLowComplexitySavingPrecentage * dblLowComplexityPrecent +
                dblVeryLowComplexitySavingPrecentage * dblVeryLowComplexityPrecent +
                dblTrivialComplexitySavingPrecentage * dblTrivialComplexityPrecent) / 100
                : 0;

            // Weighted total. For example, with 10 entities split 2 High and 8 Low, the project
            // rate is (0*20 + 40*80)/100 = 32. With 25 percent manual work and 75 percent
            // automatic, the total is (25*32 + 75*96)/100 = 80. With no entities needing attention
            // the project rate is 0.
            double dblTotalPrecentageOfSavingByComplexity = Math.Round(
                (dblCompleteSourceCodeMigrationPrecent * dblProjectComplexityPrecentage +
                dblAutomaticSourceCodeMigrationPrecent * dblAutomaticSourceCodeMigrationSavingPrecentage) / 100, 2);

            #region Rendering

            // The percentages printed here are already rounded to two decimals by
            // GetReportSpecificPrecent.
            objULRenderer.WriteItem(
                String.Format("{0}% of your application transposed automaticly which saves you {1}% compared to rewriting.",
                              AutomaticWorkPrecentage, dblAutomaticSourceCodeMigrationSavingPrecentage));
            objULRenderer.WriteItem(
                String.Format("{0}% of your application is manual work.", ManualWorkPrecentage));

            // Each complexity line is written only when its share is above zero and is indented
            // with a padding of 15.
            if (dblHighComplexityPrecent > 0)
            {
                objULRenderer.WriteItem(
                    String.Format("{0}% of the manual work is high complexity which saves you {1}% compared to rewriting.",
                                  dblHighComplexityPrecent, dblHighComplexitySavingPrecentage),
                    15);
            }

            if (dblMediumComplexityPrecent > 0)
            {
                objULRenderer.WriteItem(
                    String.Format("{0}% of the manual work is medium complexity which saves you {1}% compared to rewriting.",
                                  dblMediumComplexityPrecent, dblMediumComplexitySavingPrecentage),
                    15);
            }

            if (dblLowComplexityPrecent > 0)
            {
                objULRenderer.WriteItem(
                    String.Format("{0}% of the manual work is low complexity which saves you {1}% compared to rewriting.",
                                  dblLowComplexityPrecent, dblLowComplexitySavingPrecentage),
                    15);
            }

            if (dblVeryLowComplexityPrecent > 0)
            {
                objULRenderer.WriteItem(
                    String.Format("{0}% of the manual work is very low complexity which saves you {1}% compared to rewriting.",
                                  dblVeryLowComplexityPrecent, dblVeryLowComplexitySavingPrecentage),
                    15);
            }

            if (dblTrivialComplexityPrecent > 0)
            {
                objULRenderer.WriteItem(
                    String.Format("{0}% of the manual work is trivial complexity which saves you {1}% compared to rewriting.",
                                  dblTrivialComplexityPrecent, dblTrivialComplexitySavingPrecentage),
                    15);
            }

            // WriteLine first closes any open list, so the separator and the total appear below
            // the bullet list rather than inside it.
            objULRenderer.WriteLine("====================================================================");

            // The last line is a standalone line, so the list is already closed when the caller's
            // writer continues.
            objULRenderer.WriteLine(String.Format("Upgrading this project will save you {0}% compared to rewriting.",
                                                  dblTotalPrecentageOfSavingByComplexity));

            #endregion
        }

        /// <summary>
        /// Determines and returns the number of various work items of a given board.
        /// </summary>
        /// <param name="enmComplexity">A complexity index</param>
        /// <returns></returns>
        private double GetManualWorkItemCount(DOMSolutionComplexity enmComplexity)
        {
            // Missing buckets count as zero, so a complexity with no entities drops out of every
            // weighted term.
            List<DOMDatabaseReportEntity> objReportItems = null;
            mobjReportEntitiesBySolution.TryGetValue(enmComplexity, out objReportItems);
            if (objReportItems != null)
            {
                return objReportItems.Count;
            }
            return 0;
        }

        public double AutomaticWorkPrecentage
        {
            get
            {
                // Complement of the rounded manual share. For example, a manual share of 25.5
                // gives 74.5; with no categorized references both parts are 0 manual and 100
                // automatic.
                return 100 - ManualWorkPrecentage;
            }
        }

        /// <summary>
        /// Renders report breakdown.
        /// </summary>
        /// <param name="objULRenderer">An unordered list renderer</param>
        public void RenderReportBraekdown(UnorderedListRenderer objULRenderer)
        {
            // Always written first; each resource string is a format string that takes the
            // percentage as {0}.
            objULRenderer.WriteItem(String.Format(
                Resources.ReportBraekdown_ThePrecentOfTheApplicationThatCanBeAutomaticlyMigrated,
                GetReportSpecificReferencePrecent(this.ValidEntitiesReferenceCount)));

            // The accuracy warning appears only when missing or absent references exist, and it
            // shows ReportAccuracy.
            if (this.TotalMissingAndAbsentEntitiesReferenceCount > 0)
            {
                objULRenderer.WriteItem(String.Format(
                    Resources.ReportBraekdown_AccuracyWarning, this.ReportAccuracy));
            }
            // Absent and missing references are each reported as a share of the categorized
            // references, and only when non-zero.
            if (this.mintAbsentReportEntitiesReferenceCount > 0)
            {
                objULRenderer.WriteItem(String.Format(
                    Resources.ReportBraekdown_UnresolvedTypesAccuracyWarning,
                    GetReportSpecificReferencePrecent(this.mintAbsentReportEntitiesReferenceCount)));
            }
            if (this.mintMissingReferenceReportEntitiesReferenceCount > 0)
            {
                objULRenderer.WriteItem(String.Format(
                    Resources.ReportBraekdown_UnreferencedTypesAccuracyWarning,
                    GetReportSpecificReferencePrecent(this.mintMissingReferenceReportEntitiesReferenceCount)));
            }
            if (this.WarningReportEntitiesReferenceCount > 0)
            {
                objULRenderer.WriteItem(String.Format(
                    Resources.ReportBraekdown_ThereAreXPrecentWarningsNeededToBeRevisedWarning,
                    GetReportSpecificReferencePrecent(this.WarningReportEntitiesReferenceCount)));
            }
            // Unlike the lines above, these shares count entities rather than references. For
            // example, 4 unmapped types out of 40 types give 10.
            if (this.TotalUnmappedSourceTypesCount > 0)
            {
                objULRenderer.WriteItem(String.Format(
                    Resources.ReportBreakdown_UnmappedTypes,
                    GetReportSpecificPrecent(this.mintTotalTypesCount, this.mintTotalUnmappedSourceTypesCount)));
            }
            // The member share uses TotalMembersCount, which includes members of every kind, as
            // its denominator.
            if (this.TotalUnmappedSourceMembersCount > 0)
            {
                objULRenderer.WriteItem(String.Format(
                    Resources.ReportBreakdown_UnmappedMembersWarning,
                    GetReportSpecificPrecent(this.mintTotalMembersCount, this.TotalUnmappedSourceMembersCount)));
            }

            // Skipped when nothing needs attention; otherwise each complexity is written in a
            // fixed order, High down to Unknown, and only if a bucket exists for it.
            if (mobjReportEntities.Count > 0)
            {
                RenderManualWorkBreakdown(objULRenderer, DOMSolutionComplexity.High, "high");
                RenderManualWorkBreakdown(objULRenderer, DOMSolutionComplexity.Medium, "medium");
                RenderManualWorkBreakdown(objULRenderer, DOMSolutionComplexity.Low, "low");
                RenderManualWorkBreakdown(objULRenderer, DOMSolutionComplexity.VeryLow, "very low");
                RenderManualWorkBreakdown(objULRenderer, DOMSolutionComplexity.Trivial, "trivial");
                RenderManualWorkBreakdown(objULRenderer, DOMSolutionComplexity.Unknown, "unknow");
            }

            // Always written, using the database's own line estimate.
            objULRenderer.WriteItem(
                String.Format("Estimated lines of code is {0}.", Database.GetDatabaseEstematedLineOfCodes()));

            // Closes the list opened by the first item.
            objULRenderer.Flush();
        }

        private void RenderManualWorkBreakdown(
            UnorderedListRenderer objULRenderer, DOMSolutionComplexity enmComplexity, string strComplexity)
        {
            List<DOMDatabaseReportEntity> objReportItems = null;
            // Writes nothing for a complexity without a bucket. For example, 3 items out of 12
            // entities needing attention give 25.
            if (mobjReportEntitiesBySolution.TryGetValue(enmComplexity, out objReportItems))
            {
                objULRenderer.WriteItem(String.Format(
                    "{0}% of the manual work is {1} complexity.",
                    GetReportSpecificPrecent(mobjReportEntities.Count, objReportItems.Count),
                    strComplexity));
            }
        }

        /// <summary>
        /// Gets the accuracy of the report generated.
        /// </summary>
        public double ReportAccuracy
        {
            // Example: 80 valid, 10 warning and 10 invalid references make 100; with 5 missing or
            // absent references accuracy is 95. The missing and absent references are not part of
            // that 100.
            get { return 100 - GetReportSpecificReferencePrecent(this.TotalMissingAndAbsentEntitiesReferenceCount); }
        }

        /// <summary>
        /// Gets the precentage of manual work in the application.
        /// </summary>
        public double ManualWorkPrecentage
        {
            get
            {
                // Example: 10 invalid and 10 warning references out of 100 categorized references
                // give 20.
                return GetReportSpecificReferencePrecent(this.InvalidReportEntitiesReferenceCount + this.WarningReportEntitiesReferenceCount);
            }
        }

        /// <summary>
        /// Gets the precentage of a number in this report.
        /// </summary>
        /// <param name="intNumberOfReferences">A number of references</param>
        /// <returns></returns>
        private double GetReportSpecificReferencePrecent(int intNumberOfReferences)
        {
            // The denominator is valid plus warning plus invalid references only; missing and
            // absent references are left out.
            double dblTotalValues = this.InvalidReportEntitiesReferenceCount + this.WarningReportEntitiesReferenceCount + this.ValidEntitiesReferenceCount;

            return GetReportSpecificPrecent(dblTotalValues, intNumberOfReferences);
        }

        /// <summary>
        /// Gets the precentage of a number in this report.
        /// </summary>
        /// <param name="intTotalNumberOfItems">A totla number</param>
        /// <param name="intNumberOfItems">A partial number</param>
        /// <returns>A precentage</returns>
        private double GetReportSpecificPrecent(double intTotalNumberOfItems, double intNumberOfItems)
        {
            double dblPrecent = 0;
            // A zero or negative total yields 0 instead of dividing. The result is rounded to two
            // decimals, so 1 of 3 gives 33.33.
            if (intTotalNumberOfItems > 0)
            {
                dblPrecent = (intNumberOfItems / intTotalNumberOfItems) * 100;
            }
            return Math.Round(dblPrecent,2);
        }

        /// <summary>
        /// Renders a data table that represnets a report.
        /// </summary>
        /// <param name="objWriter">A database stream writer</param>
        /// <param name="objReportEntities">A list of report entities</param>
        /// <param name="strTitle">A title</param>
        private void RenderReportDataTable(StreamWriter objWriter, IEnumerable<DOMDatabaseReportEntity> objReportEntities, string strTitle)
        {
            #region renders assemblies table

            // One group per type, already sorted; member entities are nested inside their
            // declaring type's group.
            List<DOMDatabaseReportEntityGroup> objEntityGroups = GenerateEntityGroupList(objReportEntities);
            objWriter.WriteLine(String.Format("<h1 class=\"title_Sec\"><u>{0}</u></h1>", strTitle));
            objWriter.Write("<p>");
            objWriter.WriteLine("<table border=\"0\" cellspacing=\"2\" cellpadding=\"2\" style='width:100%'>");
            objWriter.WriteLine("<tr class=\"title_Table\"><th>&nbsp;</th><th>Type</th><th>Assembly</th><th>References Count</th><th>Issues</th><th>Solutions<th></tr>");
            foreach (DOMDatabaseReportEntityGroup objEntityGroup in objEntityGroups)
            {
                DOMDatabaseType objType = objEntityGroup.Type;
                // Groups without a type are skipped and produce no row.
                if (objType != null)
                {

                    // Every expandable row gets a new id so the script toggles only its own detail
                    // row.
                    String strRowId = GetUniqueId("ROW_");
                    bool blnIsDllImport = false;
                    bool blnIsUnmappedEntity = false;
                    bool blnIsMissingEntity = false;
                    bool blnIsStaticField = false;
                    bool blnIsActiveX = objType.IsActiveX;
                    bool blnIsProblematicModalCode = false;
                    bool blnIsFileEntity = false;
                    bool blnIsRegistyEntity = false;
                    // The group holds member entities only, so these flags are ORed over the
                    // members, while type-level flags are read from objType directly below.
                    foreach (DOMDatabaseReportEntity objEntity in objEntityGroup)
                    {
                        blnIsDllImport |= objEntity.IsDllImport;
                        // A member counts as unmapped here only when its type is a mapped source
                        // type, which separates it from the whole-type case checked next.
                        blnIsUnmappedEntity |= objType.IsSource && objType.IsMapped && !objEntity.IsMapped;
                        blnIsMissingEntity |= objEntity.IsMissing;
                        blnIsStaticField |= objEntity.IsStaticField;
                        blnIsProblematicModalCode |= objEntity.IsProblematicModalCode;
                        blnIsFileEntity |= objEntity.IsFileEntity;
                        blnIsRegistyEntity |= objEntity.IsRegistyEntity;
                    }

                    StringBuilder objIssues = new StringBuilder();

                    // Issues are listed as exceptions first and then warnings, each ending with a
                    // line break inside the cell.
                    if (objType.IsSource && !objType.IsMapped)
                    {
                        objIssues.AppendFormat("Exception: {0}<br/>", Resources.ReportError_TypeHasNotImplementationInTargetPlatform);
                    }

                    if (blnIsDllImport)
                    {
                        objIssues.AppendFormat("Exception: {0}<br/>", Resources.ReportError_TypeHasDllImportMethods);
                    }

                    if (blnIsUnmappedEntity)
                    {
                        objIssues.AppendFormat("Exception: {0}<br/>",
                                               Resources.ReportError_TypeHasMembersWhichAreUnmappedInTheTargetPlatform);
                    }

                    if (blnIsStaticField)
                    {
                        objIssues.AppendFormat("Warning: {0}<br/>",
                                               Resources.ReportError_TypeHasStaticMembersWhichMightNeedToBeRevisedInWebEnviroment);
                    }

                    if (blnIsProblematicModalCode)
                    {
                        objIssues.AppendFormat("Warning: {0}<br/>",
                                               Resources.
                                                   ReportError_TypeHasMembersWhichMightNeedToReviseTheirModalDialogCodeToFitWebEnviroment);
                    }

                    if (blnIsFileEntity)
                    {
                        objIssues.AppendFormat("Warning: {0}<br/>",
                                               Resources.ReportError_TypeIsAccessingTheFileSystemAndMightNeedToBeRevisedInAWebEnviroment);
                    }
                    
                    if (blnIsRegistyEntity)
                    {
                        objIssues.AppendFormat("Warning: {0}<br/>",
                                               Resources.ReportError_TypeIsAccessingTheRegistryAndMightNeedToBeRevisedInAWebEnviroment);
                    }

                    // An unresolved type is reported only when it is missing and code reaches it
                    // directly.
                    if (objType.IsMissing && objType.IsDirectCodeAccessed)
                    {
                        objIssues.AppendFormat("Warning: {0}<br/>", Resources.ReportError_UnresolvedType);
                    }

                    if (blnIsMissingEntity)
                    {
                        objIssues.AppendFormat("Warning: {0}<br/>", Resources.ReportError_TypeHasMissingMembers);
                    }

                    if (objType.IsComImport)
                    {
                        objIssues.AppendFormat("Warning: {0}<br/>", Resources.ReportError_TypeIsComImport);
                    }

                    if (objType.IsFileEntity)
                    {
                        objIssues.AppendFormat("Warning: {0}<br/>",
                                               Resources.ReportError_TypeIsAccessingTheFileSystemAndMightNeedToBeRevisedInAWebEnviroment);
                    }

                    // With no issues, the cell shows the type's modifiers instead of staying
                    // blank.
                    if (objIssues.Length == 0)
                    {
                        objIssues.AppendFormat("{0}<br/>", DOMDatabase.GetModifiersAsString(objType.Modifier));
                    }

                    StringBuilder objSolutions = new StringBuilder();

                    DOMDatabaseCodeSolution objCodeSolution = objType.Solution;
                    // A solution is shown only when one exists and is not empty, together with its
                    // complexity.
                    if (objCodeSolution != null && !objCodeSolution.IsEmpty)
                    {
                        objSolutions.AppendFormat("{0} ({1} complexity)", objCodeSolution.Solution, objCodeSolution.Complexity.ToString());
                    }

                    // Clicking the summary row toggles the hidden detail row with the same id; the
                    // first cell, with the '_Plus' id, shows the '+' or '-' marker.
                    objWriter.WriteLine(String.Format("<tr onclick=\"ToggleDisplay('{0}')\"><td class=\"plus_Table\" id = \"{0}_Plus\">+</td><td class=\"text_Table\">{1}</td><td class=\"text_Table\">{2}</td><td class=\"text_Table\">{3}</td><td class=\"text_Table\">{4}</td><td class=\"text_Table\">{5}</td></tr>", strRowId, objType.DisplayName, objType.Assembly.Name, objEntityGroup.ReferenceCount, objIssues.ToString(), objSolutions.ToString()));
                    // The detail row starts hidden and spans the five data columns next to the
                    // marker column.
                    objWriter.WriteLine(String.Format("<tr id=\"{0}\" style=\"display:none;\"><td></td><td colspan=\"5\">", strRowId));

                    #region render internal members table

                    // Nested inside the hidden row: a Usages section for the type and a Members
                    // section.
                    RenderReportDataSubTable(objWriter, objEntityGroup);

                    #endregion

                    objWriter.WriteLine("</td></tr>");

                }
            }
            objWriter.WriteLine("</table>");
            objWriter.Write("</p>");
            #endregion
        }

        /// <summary>
        /// Writes two collapsible sections, each with its own id: the references to the type itself
        /// and the member table.
        /// </summary>
        private void RenderReportDataSubTable(
            StreamWriter objWriter, DOMDatabaseReportEntityGroup objEntityGroup)
        {
            DOMDatabaseType objType = objEntityGroup.Type;
            if (objType != null)
            {

                #region renders members table

                objWriter.WriteLine("<table border=\"0\" cellspacing=\"2\" cellpadding=\"2\" style='width:100%'>");
                objWriter.WriteLine("<col width='20px'/>");
                
                #region Types Table

                string strRowId = GetUniqueId("ROW_");
                objWriter.WriteLine(String.Format("<tr onclick=\"ToggleDisplay('{0}')\"><td class=\"plus_Table\" id = \"{0}_Plus\">+</td><td class=\"text_Table\">Usages</td></tr>", strRowId));
                objWriter.WriteLine(String.Format("<tr id=\"{0}\" style=\"display:none;\"><td></td><td>", strRowId));
                // Types that were not among the database's report entities get a new wrapper here,
                // which is cached for later lookups.
                DOMDatabaseReportEntity objTypeEntity = GetReportEntity(objType);

                if (objTypeEntity != null)
                {
                    RenderReportDataUsageTable(objWriter, objTypeEntity);
                }

                objWriter.WriteLine("</td></tr>");
                #endregion

                #region Members Table
                strRowId = GetUniqueId("ROW_");
                objWriter.WriteLine(String.Format("<tr onclick=\"ToggleDisplay('{0}')\"><td class=\"plus_Table\" id = \"{0}_Plus\">+</td><td class=\"text_Table\">Members</td></tr>", strRowId));
                objWriter.WriteLine(String.Format("<tr id=\"{0}\" style=\"display:none;\"><td></td><td>", strRowId));
                // Lists only the member entities of the group; type entities never enter a group's
                // item list.
                RenderReportDataMembersTable(objWriter, objEntityGroup);

                objWriter.WriteLine("</td></tr>");
                #endregion

                objWriter.WriteLine("</table>");
                #endregion
            }
        }

        /// <summary>
        /// Lists the referencing types with their counts; a reference whose target is not a
        /// DOMDatabaseType is skipped.
        /// </summary>
        private void RenderReportDataUsageTable(StreamWriter objWriter
            , DOMDatabaseReportEntity objEntityReportEntity)
        {

            if (objEntityReportEntity != null)
            {
                objWriter.WriteLine("<table border=\"0\" cellspacing=\"2\" cellpadding=\"2\" style='width:100%'>");
                objWriter.WriteLine("<tr class=\"title_Table\"><th>Type</th><th>References Count</th></tr>");
                foreach (DOMDatabaseEntityRefernceRecord objReferenceEntry in objEntityReportEntity.ReferencingTypes)
                {
                    DOMDatabaseType objReferencingType = objReferenceEntry.Reference as DOMDatabaseType;
                    if (objReferencingType != null)
                    {
                        objWriter.WriteLine(String.Format("<tr><td class=\"text_Table\">{0}</td><td class=\"text_Table\">{1}</td></tr>", objReferencingType.DisplayName, objReferenceEntry.ReferenceCount));
                    }
                }
                // With no referencing types, only the header row is written.
                objWriter.WriteLine("</table>");
            }
        }

        private void RenderReportDataMembersTable(StreamWriter objWriter, DOMDatabaseReportEntityGroup objEntityGroup)
        {
            DOMDatabaseType objType = objEntityGroup.Type;
            if (objType != null)
            {
               
                objWriter.WriteLine("<table border=\"0\" cellspacing=\"2\" cellpadding=\"2\" style='width:100%'>");
                objWriter.WriteLine("<col width='20px'/>");
                objWriter.WriteLine("<tr class=\"title_Table\"><th></th><th>Member</th><th>References Count</th><th>Issues</th><th>Solutions<th></tr>");
                foreach (DOMDatabaseReportEntity objEntity in objEntityGroup)
                {
                    // Items that are not members are skipped and get no row.
                    DOMDatabaseMember objMember = objEntity.Entity as DOMDatabaseMember;
                    if (objMember != null)
                    {

                        StringBuilder objIssues = new StringBuilder();

                        // Checks the declaring type's flags, while the check below uses the
                        // entity's own source flag, so one member can show both messages.
                        if(objType.IsSource && objType.IsMapped && !objEntity.IsMapped)
                        {
                            objIssues.AppendFormat("Exception: {0}<br/>", Resources.ReportError_MemberIsNotImplementedForTheTargetPlatform);                       
                        }

                        if (objEntity.IsDllImport)
                        {
                            objIssues.AppendFormat("Exception: {0}<br/>", Resources.ReportError_MemberIsDllMethodImportWhichNeedsToBeRevisedForWebEnviroment);
                        }

                        if (objEntity.IsSource && !objEntity.IsMapped)
                        {
                            // The message depends on the declaring type: a mapped type means the
                            // member needs its own implementation or another API, otherwise it
                            // follows the type's implementation.
                            if(objEntity.IsDeclaringTypeMapped)
                            {
                                objIssues.AppendFormat("Exception: {0}<br/>", Resources.ReportError_MemberIsNotImplementedInTheTargetPlatformWhichEitherNeedsToBeImplementedOrUtilizeAnAlternativeAPI);                       
                            }
                            else
                            {
                                objIssues.AppendFormat("Exception: {0}<br/>", Resources.ReportError_MemberIsShouldBeImplementedWhenTheDeclaringTypeIsImplemented);     
                            }
                        }

                        if (objEntity.IsMissing)
                        {
                            objIssues.AppendFormat("Exception: {0}<br/>", Resources.ReportError_MissingMember);
                        }

                        if (objEntity.IsStaticField)
                        {
                            objIssues.AppendFormat("Warning: {0}<br/>", Resources.ReportError_MemberIsStaticAndMightNeedToBeRevisedInAWebEnviroment);     
                        }

                        if (objEntity.IsProblematicModalCode)
                        {
                            objIssues.AppendFormat("Warning: {0}<br/>", Resources.ReportError_MemberMightNeedToReviseTheirModalDialogCodeToFitWebEnviroment);
                        }

                        if (objEntity.IsFileEntity)
                        {
                            objIssues.AppendFormat("Warning: {0}<br/>", Resources.ReportError_MemberIsAccessingTheFileSystemAndMightNeedToBeRevisedInAWebEnviroment);
                        }

                        if (objEntity.IsRegistyEntity)
                        {
                            objIssues.AppendFormat("Warning: {0}<br/>", Resources.ReportError_MemberIsAccessingTheRegistryAndMightNeedToBeRevisedInAWebEnviroment);
                        }

                        // With no issues, the member's modifiers fill the cell.
                        if (objIssues.Length == 0)
                        {
                            objIssues.AppendFormat("{0}<br/>", DOMDatabase.GetModifiersAsString(objEntity.Entity.Modifier));
                        }

                        // Each member row gets its own id for its nested usages row.
                        String strRowId = GetUniqueId("ROW_");
                        StringBuilder objSolutions = new StringBuilder();

                        DOMDatabaseCodeSolution objCodeSolution = objMember.Solution;
                        if (objCodeSolution != null && !objCodeSolution.IsEmpty)
                        {
                            objSolutions.AppendFormat("{0} ({1} complexity)", objCodeSolution.Solution, objCodeSolution.Complexity.ToString());
                        }

                        // Member rows have four data columns, so the detail row below spans four.
                        objWriter.WriteLine(String.Format("<tr onclick=\"ToggleDisplay('{0}');\"><td class=\"plus_Table\" id = \"{0}_Plus\">+</td><td class=\"text_Table\">{1}</td><td class=\"text_Table\">{2}</td><td class=\"text_Table\">{3}</td><td class=\"text_Table\">{4}</td></tr>", strRowId, objMember.DisplayName, objEntity.ReferenceCount, objIssues.ToString(), objSolutions.ToString()));
                        objWriter.WriteLine(String.Format("<tr id=\"{0}\" style=\"display:none;\"><td></td><td colspan='4'>", strRowId));

                        #region render entity usages table

                        // Shows which types reference this member, inside its hidden detail row.
                        RenderReportDataUsageTable(objWriter, objEntity);
                        
                        #endregion

                        objWriter.WriteLine("</td></tr>");
                    }

                }
                objWriter.WriteLine("</table>");
            }
        }

        private DOMDatabaseReportEntity GetReportEntity(DOMDatabaseEntity objEntity)
        {
            DOMDatabaseReportEntity objReportEntity = null;
            // On a miss a wrapper is created and stored, so repeated calls for the same entity
            // return the same object.
            if (!mobjReportEntitlesByDatabaseEntity.TryGetValue(objEntity, out objReportEntity))
            {
                objReportEntity = new DOMDatabaseReportEntity(objEntity);
                mobjReportEntitlesByDatabaseEntity.Add(objEntity, objReportEntity);
            }
            return objReportEntity;
        }
        #endregion

        #region Graph Methods & Functions
        
        /// <summary>
        /// Generates Type Resolution graph
        /// </summary>
        public Bitmap SaveTypeResolutionGraph()
        {
            const string strGraphTitle = "Type Resolution";
            string[] arrLabels = new string[] { "Valid Types", "Missing Types", "Unreferenced Types"};
            double[] arrValues = new double[] { TotalUsagesCount - MissingReferenceReportEntitiesReferenceCount - MissingReferenceReportEntitiesReferenceCount, MissingReferenceReportEntitiesReferenceCount };
            Color[] arrColors = new Color[] 
                    { Color.Green, Color.Red, Color.Orange };

            return GeneratePieBitmap(strGraphTitle, arrLabels, arrValues, arrColors);
        }

        /// <summary>
        /// Generates a work breakdown graph.
        /// </summary>
        /// <returns></returns>
        public Bitmap SaveWorkSegmentationGraph()
        {
            // One slice per complexity bucket, with a fixed label and colour for each and a value
            // equal to the bucket's item count.
            const string strGraphTitle = "Manual Work Segmentation";
            List<String> objLabels = new List<string>();
            List<double> objValues = new List<double>();
            List<Color> objColors = new List<Color>();

            // Slices follow the dictionary's key enumeration, not a fixed complexity order.
            foreach (DOMSolutionComplexity enmComplexity in mobjReportEntitiesBySolution.Keys)
            {
                switch (enmComplexity)
                {
                    case DOMSolutionComplexity.Unknown:
                        objLabels.Add("Unknown");
                        objColors.Add(Color.Yellow);
                        break;
                    case DOMSolutionComplexity.Trivial:
                        objLabels.Add("Trivial");
                        objColors.Add(Color.Green);
                        break;
                    case DOMSolutionComplexity.VeryLow:
                        objLabels.Add("Very Low");
                        objColors.Add(Color.Olive);
                        break;
                    case DOMSolutionComplexity.Low:
                        objLabels.Add("Low");
                        objColors.Add(Color.SandyBrown);
                        break;
                    case DOMSolutionComplexity.Medium:
                        objLabels.Add("Medium");
                        objColors.Add(Color.IndianRed);
                        break;
                    case DOMSolutionComplexity.High:
                        objLabels.Add("High");
                        objColors.Add(Color.Red);
                        break;
                }
                // The value is added for every key, after the switch has added that key's label
                // and colour.
                objValues.Add(mobjReportEntitiesBySolution[enmComplexity].Count);
            }
            return GeneratePieBitmap(strGraphTitle, objLabels.ToArray(), objValues.ToArray(), objColors.ToArray());
        }

        /// <summary>
        /// Generates total application readiness graph
        /// </summary>
        public Bitmap SaveTotalApplicationReadinessGraph()
        {
            string   strGraphTitle = Resources.ReportGraphTitle_TotalApplicationReadiness;
            string[] arrLabels = new string[] { Resources.ReportGraphLabel_Automatic, Resources.ReportGraphLabel_Warnings,Resources.ReportGraphLabel_Manual };
            // Slices are the valid, warning and invalid reference counts, matching the three
            // categories behind the manual-work share.
            double[] arrValues = new double[] { ValidEntitiesReferenceCount, WarningReportEntitiesReferenceCount, InvalidReportEntitiesReferenceCount };
            Color[] arrColors = new Color[] { Color.Green, Color.Yellow, Color.Red };

            return GeneratePieBitmap(strGraphTitle, arrLabels, arrValues, arrColors);
        }

        private void RenderPieImage(StreamWriter objWriter, string strReportPath, Bitmap objGraphImage)
        {

            string strCommandTextFormat = "{0}.png";

            // The "P" format yields the hyphenated GUID digits in parentheses. A new name per
            // chart keeps the two charts from overwriting each other and from colliding with
            // earlier saves.
            string strReferenceFilePath = string.Format(strCommandTextFormat, Guid.NewGuid().ToString("P"));

            // Saved explicitly as PNG into the report folder; the img tag below uses the bare file
            // name, so the page must stay beside it.
            objGraphImage.Save(Path.Combine(strReportPath, strReferenceFilePath), ImageFormat.Png);

            objWriter.Write(string.Format("<img src='{0}' />", strReferenceFilePath));
        }

        /// <summary>
        /// Generates a pie-shaped graph using data provided by the user
        /// </summary>
        /// <param name="strTitle">Graph's title</param>
        /// <param name="arrLabels">All of the label for each section of the pie</param>
        /// <param name="arrValues">All of the value for each section of the pie - value represents section's width</param>
        /// <param name="arrColors">All of the colors for each section of the pie</param>
        private Bitmap GeneratePieBitmap(string strTitle,string[] arrLabels,double[] arrValues, Color[] arrColors)
        {
            // Create a new graph which figures in two dimensions
            GraphPane objPane = new GraphPane(new RectangleF(0, 0, 440, 340), "", "", "");
            // The pane is 440 by 340 units; title and legend fonts are set by hand.
            objPane.Title.Text = strTitle;
            objPane.Title.FontSpec.Family = "Arial";
            objPane.Title.FontSpec.Size = 24;
            objPane.Title.FontSpec.IsBold = false;
            objPane.Title.FontSpec.IsItalic = false;

            objPane.Border.IsVisible = false;
            objPane.Legend.IsVisible = true;
            // The legend at the bottom shows the labels, while the slices themselves show their
            // values.
            objPane.Legend.Position = LegendPos.BottomCenter;
            objPane.Legend.FontSpec.Family = "Arial";
            objPane.Legend.FontSpec.Size = 22;

            // Loop through all of the given values
            for (int intIndex = 0; intIndex < arrValues.Length; intIndex++)
            {
                // Add a pie-shaped graph using value, color, label, and chart margins
                PieItem objPieSlice = objPane.AddPieSlice(arrValues[intIndex], arrColors[intIndex], System.Drawing.Color.White, 45F, 0, arrLabels[intIndex]);
                // Slices are created for each value by index, so the labels and colours arrays
                // must be at least as long as the values array; any extra entries are ignored.
                objPieSlice.LabelType = PieLabelType.Value;
                objPieSlice.Displacement = .01;
                objPieSlice.LabelDetail.FontSpec.Size = 20;
                objPieSlice.LabelDetail.FontSpec.IsBold = false;
                objPieSlice.Border.IsVisible = false;
            }
            // The 1x1 bitmap exists only to supply a Graphics object for AxisChange, which lays
            // out the pane before GetImage renders it.
            Bitmap objController = new Bitmap(1, 1);
            using (Graphics objGraphics = Graphics.FromImage(objController))
            {
                objPane.AxisChange(objGraphics);
            }

            // Render the graph to an image
            return  objPane.GetImage();
        }

        private string GetUniqueId(string strPrefix)
        {
            // The counter lives on the report instance and is never reset, so ids stay unique
            // across the whole page and keep rising across repeated saves.
            mlngUniqueId++;

            // Ids take the form prefix plus number, for example ROW_1, ROW_2 and so on.
            return string.Format("{0}{1}", strPrefix, mlngUniqueId);
        }
        #endregion

        /// <summary>
        /// Generates a sorted list of entity groups.
        /// </summary>
        /// <param name="objReportEntities">A report-entities group</param>
        /// <returns>A sorted list of entity groups.</returns>
        [ExcludeFromCodeCoverage]
        private List<DOMDatabaseReportEntityGroup> GenerateEntityGroupList(
            IEnumerable<DOMDatabaseReportEntity> objReportEntities)
        {
            List<DOMDatabaseReportEntityGroup> objEntityGroups =
                new List<DOMDatabaseReportEntityGroup>();

            Dictionary<DOMDatabaseType, DOMDatabaseReportEntityGroup> objGroupTypeMap =
                new Dictionary<DOMDatabaseType, DOMDatabaseReportEntityGroup>();

            foreach (DOMDatabaseReportEntity objEntity in objReportEntities)
            {
                DOMDatabaseType objType = null;
                if (objEntity.IsType)
                {
                    // Type entities group under themselves; member entities group under their
                    // declaring type; anything else, or a null type, is dropped.
                    objType = objEntity.Entity as DOMDatabaseType;
                }
                else
                {
                    DOMDatabaseMember objMember = objEntity.Entity as DOMDatabaseMember;
                    if (objMember != null)
                    {
                        objType = objMember.DeclaringType;
                    }
                }
                if (objType != null)
                {
                    DOMDatabaseReportEntityGroup objGroup = null;
                    // The first entity seen for a type creates that type's group and appends it to
                    // the result list.
                    if (!objGroupTypeMap.TryGetValue(objType, out objGroup))
                    {
                        objGroupTypeMap[objType] =
                            objGroup = new DOMDatabaseReportEntityGroup(objType);
                        objEntityGroups.Add(objGroup);
                    }
                    // Type entities are not stored as items but still add their references. For
                    // example, a type with 3 references and one member with 2 give a group count
                    // of 5 with one item.
                    if (!objEntity.IsType)
                    {
                        objGroup.Add(objEntity);
                    }
                    objGroup.ReferenceCount += objEntity.ReferenceCount;
                }
            }

            // Ordering follows the group comparer; List.Sort is not stable, so equal groups may
            // change order.
            objEntityGroups.Sort(DOMDatabaseReportEntityGroup.Comparer);

            return objEntityGroups;
        }

        #region Stream writer

        /// <summary>
        /// Abstract list writer used by the breakdown and saving-indicator renderers; callers must
        /// call Flush or WriteLine to close any open list.
        /// </summary>
        public abstract class UnorderedListRenderer
        {
            /// <summary>
            /// Writes an unordered list item.
            /// </summary>
            /// <param name="strItemText">An item text</param>
            public abstract void WriteItem(string strItemText);

            /// <summary>
            /// Writes an unordered list item with CSS style class name.
            /// </summary>
            /// <param name="strItemText">An item text</param>
            /// <param name="strClass">A style class name</param>
            public abstract void WriteItem(string strItemText, string strClass);

            /// <summary>
            /// Writes an unordered list item with indentation in the left direction.
            /// </summary>
            /// <param name="strItemText">An item text</param>
            /// <param name="intIndntationLeft">A left indentation size</param>
            public abstract void WriteItem(string strItemText, int intIndntationLeft);

            /// <summary>
            /// Writes standalone text line.
            /// </summary>
            /// <param name="strLineText">A line text</param>
            public abstract void WriteLine(string strLineText);

            /// <summary>
            /// Cleans up the unordered-list rendering.
            /// </summary>
            public abstract void Flush();
        }

        /// <summary>
        /// Represents a steam-based renderer of unordered lists.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class UnorderedListStreamRenderer : UnorderedListRenderer
        {
            /// <summary>
            /// Tracks whether a &lt;ul&gt; is open, so items open a list lazily and Flush closes it
            /// only once.
            /// </summary>
            private bool mblnIsULRendered;
            private readonly StreamWriter mobjWriter;

            public UnorderedListStreamRenderer(StreamWriter objWriter)
            {
                mobjWriter = objWriter;
            }

            /// <summary>
            /// Checks that the UL rendering was written to the output.
            /// </summary>
            private void EnsureULWriten()
            {
                // Opens the list only on the first item, so a renderer that writes no items emits
                // no empty list.
                if (!mblnIsULRendered)
                {
                    mobjWriter.WriteLine("<ul>");
                    mblnIsULRendered = true;
                }
            }

            /// <summary>
            /// Writes an unordered list item with CSS style class name.
            /// </summary>
            /// <param name="strItemText">An item text</param>
            /// <param name="strClass">A style class name</param>
            public override void WriteItem(string strItemText, string strClass)
            {
                EnsureULWriten();
                // The class attribute always holds text_Points followed by the given class; with
                // an empty class it ends with a space.
                mobjWriter.WriteLine(String.Format("<li class=\"text_Points {1}\">{0}</li>", strItemText,strClass));
            }

            /// <summary>
            /// Writes an unordered list item.
            /// </summary>
            /// <param name="strItemText">An item text</param>
            public override void WriteItem(string strItemText)
            {
                // The plain item is the styled item with an empty class.
                WriteItem(strItemText,string.Empty);
            }

            /// <summary>
            /// Writes an unordered list item with indentation in the left direction.
            /// </summary>
            /// <param name="strItemText">An item text</param>
            /// <param name="intIndntationLeft">A left indentation size</param>
            public override void WriteItem(string strItemText, int intIndntationLeft)
            {
                EnsureULWriten();
                // The indentation is written as a bare number in the padding-left style.
                mobjWriter.WriteLine(String.Format("<li class=\"text_Points\" style=\"padding-left:{1}\">{0}</li>",
                    strItemText, intIndntationLeft));
            }

            /// <summary>
            /// WWrites standalone text line.
            /// </summary>
            /// <param name="strLineText">A line text</param>
            public override void WriteLine(string strLineText)
            {
                // Closes any open list first, so the line stands outside it; a later WriteItem
                // opens a new list.
                Flush();
                mobjWriter.WriteLine(string.Format("{0}<br/>", strLineText));
            }

            /// <summary>
            /// Cleans up the unordered-list rendering.
            /// </summary>
            public override void Flush()
            {
                // Only closes the list when one is open and resets the flag; it does not flush the
                // underlying writer.
                if (mblnIsULRendered)
                {
                    mobjWriter.WriteLine(String.Format("</ul>"));
                    mblnIsULRendered = false;
                }
            }
        }
        #endregion
    }
}
