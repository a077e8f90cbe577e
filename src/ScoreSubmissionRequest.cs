/*
 * Wraps a score submission call whose XML reply maps to a list of per-region ranks. The outer
 * parser tracks the results and error elements. Each child element inside results hands control to
 * a nested parser, which takes the element name as the region type and reads the rank and score
 * children. Whether that succeeds or fails, the nested parser then gives control back.
 * RegionRankForRegionType searches the finished list by region type.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Mono.Xml;

public class ScoreSubmissionRequest : TWMonoXmlObjectServiceRequest<TWServiceResponse<List<RegionRankModel>>> {
  // xml
  private const string ELEM_RESULTS = "results";
  private const string ELEM_RANK = "rank";
  private const string ELEM_SCORE = "score";
  private const string ELEM_ERROR = "error";
  private const string ATTR_ERROR_MESSAGE = "error_message";
  private const string ATTR_NAME = "name";

  public ScoreSubmissionRequest(ServiceRequestContent req) : base(req) {
    SetMapper(new ScoreSubmissionResponseParser(ELEM_RESULTS));
  }

  public RegionRankModel RegionRankForRegionType(String regionType) {
    var response = MappedObject;
    // This returns null when nothing was mapped or the server reported an error.
    if (response == null || response.IsError) return null;
    // Only the first region with a matching type is returned; any later duplicates are ignored.
    foreach (RegionRankModel rank in response.Payload) {
      if (rank.RegionType == regionType) return rank;
    }
    return null;    
  }

  internal class ScoreSubmissionResponseParser : GenericMonoXmlObjectMapper<TWServiceResponse<List<RegionRankModel>>> {
    private bool m_inResults;
    private GenericMonoXmlObjectMapper<RegionRankModel> m_regionRankParser;
    
    public ScoreSubmissionResponseParser(String elemName) : base(elemName) {
      m_regionRankParser = new RegionRankModelParser();
    }

    public override void Reset() {
      base.Reset();
      m_inResults = false;
    }
    
    protected override void DoSelfOnStartElement(String name, SmallXmlParser.IAttrList attrs) {
      if (name == ELEM_RESULTS) {
        m_inResults = true;
      } else if (name == ELEM_ERROR) {
        String error = attrs.GetValue(ATTR_ERROR_MESSAGE);
        // An error element without a message attribute still marks the response as failed, using a
        // generic text.
        if (error == null) error = "Score submission failed";
        CurMappedObject.SetError(error, ErrorType.RESPONSE_ERROR_MESSAGE);
      } else if (m_inResults) {
        // A single region parser is reused for every region. It is reset and hooked up again for
        // each element and unhooked in AfterItem. Without the unhooking, handlers would pile up
        // and each success would add the item more than once.
        m_regionRankParser.Reset();
        m_regionRankParser.MappingSucceeded += OnRegionRankMappingSucceeded;
        m_regionRankParser.MappingFailed += OnRegionRankMappingFailed;
        // Control and this opening element are passed to the region parser, which then handles
        // everything up to its own closing tag.
        ActivateHandlerWithElement(m_regionRankParser, name, attrs);
      }
    }    
    
    protected override void DoSelfOnEndElement(String name) {
      if (name == ELEM_RESULTS) {
        m_inResults = false;
      }
    }

    private void OnRegionRankMappingSucceeded(object sender, RegionRankModel item) {
      CurMappedObject.Payload.Add(item);
      AfterItem();
    }

    /// <summary>
    /// A region that fails to map is left out of Payload, and parsing moves on to the next one.
    /// </summary>
    private void OnRegionRankMappingFailed(object sender, String error) {
      AfterItem();
    }

    private void AfterItem() {
      m_regionRankParser.MappingSucceeded -= OnRegionRankMappingSucceeded;
      m_regionRankParser.MappingFailed -= OnRegionRankMappingFailed;
      SetSelfActiveHandler();
    }

    internal class RegionRankModelParser : GenericMonoXmlObjectMapper<RegionRankModel> {
      public RegionRankModelParser() : base() {
      
      }

      public override void Reset() {
        base.Reset();
        // ElemName is cleared on every reset so that a name from the previous region can't match
        // the next one.
        ElemName = null;
      }
      
      protected override void DoSelfOnStartElement(String name, SmallXmlParser.IAttrList attrs) {
        if (name == ElemName) {
          RegionRankModel x = CurMappedObject;
          String regionType = ElemName;
          x.RegionType = regionType;
          // The default display name capitalises the first letter, so "country" becomes "Country".
          // A name attribute, when present, replaces it.
          x.RegionName = char.ToUpper(regionType[0]) + regionType.Substring(1);
          String overriddenName = attrs.GetValue(ATTR_NAME);
          if (overriddenName != null) x.RegionName = overriddenName;
        }
      }
      
      protected override void DoSelfOnEndElement(String name) {
        RegionRankModel x = CurMappedObject;
        // Only the rank and score children are read; any other child element is ignored.
        if (name == ELEM_RANK) {
          x.Rank = TWUtils.ParseInt(GetElementContent(), 0);
        } else if (name == ELEM_SCORE) {
          x.Score = TWUtils.ParseInt(GetElementContent(), 0);
        }
      }
    }
  }
}
